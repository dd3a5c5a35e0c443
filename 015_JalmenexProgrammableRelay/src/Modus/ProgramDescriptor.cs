using System;
namespace Jalmenex.ProgrammableRelay.Modus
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
        /// HardwareId модулей, которые обязаны быть в системе для корректного запуска программы.
        /// </summary>
        public HardwareId hardwareId;

        /// <summary>
        /// Адрес параметров, которые будут записаны в модули при запуске программы.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 parametersForInitialize;

        /// <summary>
        /// Адрес карты входов-выходов модулей.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 mapInputOutput;

        /// <summary>
        /// Адреса буферов, которые будут выполнены перед первым выполнением программы.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public int[] memoryInitializers = new int[3];

        /// <summary>
        /// Инициализирует объект <see cref="ProgramDescriptor"/>.
        /// </summary>
        /// <param name="modulesNumber">Количество модулей в системе.</param>
        public ProgramDescriptor(Int32 modulesNumber)
        {
            // The number of hardware IDs follows the module count passed in, so the size of the
            // descriptor depends on that count.
            hardwareId = new HardwareId(modulesNumber);
        }
    }
}
