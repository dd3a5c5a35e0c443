using System;

namespace Jalmenex.ProgrammableRelay.StructuresRam
{
    /// <summary>
    /// Представляет области входов для ОС.
    /// </summary>
    sealed class Inputs
    {
        /// <summary>
        /// Получает размер области входов.
        /// </summary>
        /// <param name="analogCount">Количество аналоговых входов.</param>
        /// <param name="discreteCount">Количество дискретных входов.</param>
        /// <param name="sizePublicArea">Размер области публичных глобальных переменных.</param>
        /// <param name="architecture">Архитектура модуля</param>
        /// <returns>Размер области вхоодов.</returns>
        internal static Int32 GetSize(Int32 analogCount,
                                      Int32 discreteCount,
                                      Int32 sizePublicArea,
                                      Architecture architecture)
        {
            // Bingo measures the real layout of these fields, including any alignment, so the size
            // comes from a temporary instance rather than from adding up counts. The field order
            // ain, din, clock, _publicArea sets the offsets.
            Inputs inputs = new Inputs()
            {
                ain = new Single[analogCount],
                din = new Byte[discreteCount],
                _publicArea = new Byte[sizePublicArea]
            };
            return Bingo.SizeOf(inputs, architecture);
        }

        /// <summary>
        /// Получает смещение до часов в байтах относительно начала области входов.
        /// </summary>
        /// <param name="analogCount">Количество аналоговых входов.</param>
        /// <param name="discreteCount">Количество дискретных входов.</param>
        /// <param name="architecture">Архитектура модуля</param>
        /// <returns>Смещение до часов</returns>
        internal static Int32 GetOffsetToClock(Int32 analogCount,
                                               Int32 discreteCount,
                                               Architecture architecture)
        {
            // The public area comes after the clock, so its size does not affect this offset and
            // it is left unset.
            Inputs inputs = new Inputs()
            {
                ain = new Single[analogCount],
                din = new Byte[discreteCount]
            };
            return Bingo.OffsetOf(inputs, nameof(clock), architecture);
        }

        /// <summary>
        /// Получает смещение до области публичных глобальных переменных в байтах относительно начала области входов.
        /// </summary>
        /// <param name="analogCount">Количество аналоговых входов.</param>
        /// <param name="discreteCount">Количество дискретных входов.</param>
        /// <param name="sizePublicArea">Размер области публичных глобальных переменных.</param>
        /// <param name="architecture">Архитектура модуля</param>
        /// <returns>Смещение до области публичных глобальных переменных</returns>
        internal static Int32 GetOffsetToPublicArea(Int32 analogCount,
                                                    Int32 discreteCount,
                                                    Int32 sizePublicArea,
                                                    Architecture architecture)
        {
            Inputs inputs = new Inputs()
            {
                ain = new Single[analogCount],
                din = new Byte[discreteCount],
                _publicArea = new Byte[sizePublicArea]
            };
            // This offset depends on both input counts and on the alignment the architecture
            // applies to the clock.
            return Bingo.OffsetOf(inputs, nameof(_publicArea), architecture);
        }

        #region Fields

        /// <summary>
        /// Хранит массив аналоговых входов.
        /// </summary>
        float[] ain;

        /// <summary>
        /// Хранит массив дискретных входов.
        /// </summary>
        byte[] din;

        /// <summary>
        /// Хранит массив байт текущей даты и времени.
        /// </summary>
        Clock clock;

        /// <summary>
        /// Буфер глобальных переменных, расшаренных на уровне ПЛК.
        /// </summary>
        private Byte[] _publicArea;

        #endregion

        #region Constructors

        /// <summary>
        /// Инициализирует объект <see cref="Inputs"/>.
        /// </summary>
        Inputs()
        {
            // Every instance shares the same Clock.Instance, which only sets the layout of the
            // clock block.
            clock = Clock.Instance;
        }
        #endregion
    }
}
