using System;

namespace Jalmenex.ProgrammableRelay.StructuresRam
{
    /// <summary>
    /// Представляет непосредственно выходы для ОС.
    /// </summary>
    sealed class Outputs
    {
        #region Fields

        /// <summary>
        /// Буфер глобальных переменных, расшаренных на уровне ПЛК.
        /// </summary>
        private readonly Byte[] _publicArea;

        /// <summary>
        /// Сетевые выходы.
        /// </summary>
        [BingoAlignField]
        byte[] _network;

        /// <summary>
        /// Буфер для хранения переменных, сохраняемых в энергонезависимую память.
        /// </summary>
        [BingoAlignField]
        byte[] _retain;

        /// <summary>
        /// Хранит массив аналоговых выходов.
        /// </summary>
        float[] aOut;

        /// <summary>
        /// Хранит массив дискретных выходов.
        /// </summary>
        byte[] dOut;

        #endregion

        #region Constructors

        /// <summary>
        /// Инициализирует объект <see cref="Outputs"/>.
        /// </summary>
        Outputs(Int32 sizePublicArea)
        {
            _publicArea = new byte[sizePublicArea];
        }

        #endregion

        /// <summary>
        /// Получает размер области выходов.
        /// </summary>
        /// <param name="description">Описание прибора</param>
        /// <param name="analogCount">Количество аналоговых выходов.</param>
        /// <param name="discreteCount">Количество дискретных выходов.</param>
        /// <param name="sizePublicArea">Размер области публичных глобальных переменных.</param>
        /// <param name="sizeRetain">Размер области переменных с типом хранения Retain.</param>
        /// <returns>Размер памяти, занятый массивом выходов.</returns>
        internal static Int32 GetSize(DeviceDescription description, Int32 analogCount, Int32 discreteCount, Int32 sizePublicArea, Int32 sizeRetain)
        {
            // A device without NetInput storage gets an empty network array, but the field still
            // takes part in the layout and its alignment.
            var areaDescription = description.Architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.NetInput);
            Outputs outputs = new Outputs(sizePublicArea)
            {
                aOut = new Single[analogCount],
                dOut = new Byte[discreteCount],
                _retain = new Byte[sizeRetain],
                _network = new Byte[areaDescription?.Size ?? 0]
            };
            return Bingo.SizeOf(outputs, description.Architecture);
        }

        /// <summary>
        /// Получает смещение до массива сетевых входов.
        /// </summary>
        /// <param name="description">Описание прибора</param>
        /// <param name="sizePublicArea">Размер области публичных глобальных переменных.</param>
        /// <returns>Смещение до массива сетевых входов.</returns>
        internal static Int32 GetOffsetToNetwork(DeviceDescription description, Int32 sizePublicArea)
        {
            var descriptions = description.Architecture.StorageDescriptions.Find(
                item => item.StorageType == StorageType.NetInput);
            // Only the fields that come before _network affect the offset, so the later arrays are
            // left unset.
            Outputs outputs = new Outputs(sizePublicArea)
            {
                _network = new Byte[descriptions?.Size ?? 0]
            };
            return Bingo.OffsetOf(outputs, nameof(_network), description.Architecture);
        }

        /// <summary>
        /// Получает смещение до области публичных глобальных переменных.
        /// </summary>
        /// <param name="description">Описание прибора</param>
        /// <returns>Смещение до области публичных глобальных переменных.</returns>
        internal static Int32 GetOffsetToPublicArea(DeviceDescription description)
        {
            // 0 holds only because _publicArea is the first field of Outputs; reordering the
            // fields would break this.
            return 0;
        }
    }
}
