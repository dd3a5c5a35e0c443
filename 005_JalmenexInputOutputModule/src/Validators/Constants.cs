namespace Jalmenex.InputOutputModule.Validators
{
    internal static class Constants
    {
        /// <summary>
        /// Bounds for a decimal point position, 0 to 3 inclusive.
        /// </summary>
        internal const int MinDotValue = 0;
        internal const int MaxDotValue = 3;

        #region [ constant(s): Aналоговые входы(уставка “Фильтрация”) ]

        /// <summary>
        /// Мин.
        /// </summary>
        internal const float AnalogInputMinFilterValue = 0.01f;

        /// <summary>
        /// Макс.
        /// </summary>
        internal const float AnalogInputMaxFilterValue = 60f;

        /// <summary>
        /// Мин. значение для “Фильтрации” when “Дискретный” is “Дискретный”
        /// </summary>
        internal const float AnalogInputDiscreteModeMinFilterValue = 0.0f;

        /// <summary>
        /// Макс. значение для “Фильтрации” when “Дискретный” is “Дискретный”
        /// </summary>
        internal const float AnalogInputDiscreteModeMaxFilterValue = 0.255f;

        #endregion

        #region [ constant(s): Дискретные входы ]

        /// <summary>
        /// Мин.
        /// </summary>
        internal const int DiscreteInputMinFilterValue = 0;

        /// <summary>
        /// Макс.
        /// </summary>
        internal const int DiscreteInputMaxFilterValue = 255;

        #endregion

        #region [ constant(s): Аналоговые входы(уставка “Уровень 1”) ]

        /// <summary>
        /// Мин.
        /// </summary>
        internal const float AnalogInputLevel0MinValue = 1.000f;

        /// <summary>
        /// Макс.
        /// </summary>
        internal const float AnalogInputLevel0MaxValue = 8.000f;

        #endregion

        #region [ constant(s): Аналоговые входы(уставка “Уровень 2”) ]

        /// <summary>
        /// Мин.
        /// </summary>
        internal const float AnalogInputLevel1MinValue = 2.000f;

        /// <summary>
        /// Макс.
        /// </summary>
        internal const float AnalogInputLevel1MaxValue = 9.000f;

        #endregion

        #region [ constant(s): Уровни Аналоговых входов ]

        /// <summary>
        /// Минимальное значение уровня гистерезиса для аналоговых входов
        /// </summary>
        internal const float AnalogLevelDifference = 0.5f;

        #endregion
    }
}
