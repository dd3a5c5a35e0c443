using System;

namespace Jalmenex.ProgrammableRelay.Modus
{
    /// <summary>
    /// Хранит идентификаторы модулей, требуемые для объявления и запуска программы.
    /// </summary>
    public class HardwareId
    {
        /// <summary>
        /// Получает количество идентификаторов.
        /// В зависимости от платформы модуля, может быть равно 20 или 32.
        /// </summary>
        internal Int32 Count
        {
            get { return hardwareId.Length; }
        }

        /// <summary>
        /// Создает объект <see cref="HardwareId"/>.
        /// </summary>
        /// <param name="modulesNumber">Количество модулей в системе.</param>
        public HardwareId(Int32 modulesNumber)
        {
            hardwareId = new UInt16[modulesNumber];
        }

        /// <summary>
        /// Заполняет массив идентификаторов.
        /// </summary>
        /// <param name="array">Описания модулей с идентификаторами.</param>
        internal void Filling(ModuleDescription[] array)
        {
            // The list is padded with zeros or cut short to fit Count. With Count 20 and 3
            // modules, IDs 3 to 19 are 0, and modules past index 19 are dropped.
            for (Int32 i = 0; i < Count; i++)
                hardwareId[i] = (i < array.Length) ? array[i].HardwareId : (UInt16)0;
        }

        /// <summary>
        /// Полезная информация.
        /// </summary>
        UInt16[] hardwareId;

        /// <summary>
        /// Получает или задает значение с указанным индексом.
        /// </summary>
        /// <param name="index">Индекс.</param>
        public UInt16 this[int index]
        {
            // The indexer does no bounds check of its own; an index outside 0 to Count-1 throws
            // from the array.
            get { return hardwareId[index]; }
            set { hardwareId[index] = value; }
        }
    }
}
