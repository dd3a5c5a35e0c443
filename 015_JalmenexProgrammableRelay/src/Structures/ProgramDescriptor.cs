using System;

namespace Jalmenex.ProgrammableRelay.Structures
{
    /// <summary>
    /// Описывает дескриптор программы.
    /// </summary>
    public class ProgramDescriptor
    {
        /// <summary>
        /// Размер бинарного файла прошивки.
        /// </summary>
        public Int32 flashSize;

        /// <summary>
        /// Адрес списка переменных.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 variablesMap;

        /// <summary>
        /// Адрес резервированных за выходом переменных.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 outputsUsageMap;

        /// <summary>
        /// Адрес буферов, которые будут выполнены перед первым выполнением программы.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32[] memoryInitializers;

        /// <summary>
        /// Адрес буфера, который будет выполнен один раз при запуске программы.
        /// Инициализация энергонезависимой памяти начиная с прошивки 12.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 instancesMap;

        /// <summary>
        /// Адрес начала описания всех процессоров программы.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 programLines;

        /// <summary>
        /// Инициализирует объект <see cref="ProgramDescriptor"/>.
        /// </summary>
        /// <param name="description">Описание прибора.</param>
        public ProgramDescriptor(DeviceDescription description)
        {
            // A fourth initializer slot exists only when the device has Retain storage, so the
            // size of the descriptor, and every field placed after memoryInitializers, depends on
            // the device.
            memoryInitializers = DeviceDescription.ExistTypeStorage(description, StorageType.Retain) ? new Int32[4] : new Int32[3];
        }
    }
}
