namespace Jalmenex.GraphicInterfaces.Enums {
    /// <summary>
    /// Формат отображения параметра.
    /// </summary>
    public enum ParameterDisplayFormat {

        /// <summary>
        /// Значение никак не определено.
        /// </summary>
        None = 0,

        /// <summary>
        /// Десятичная дробь.
        /// </summary>
        Decimal = 1,

        /// <summary>
        /// Список.
        /// </summary>
        List = 2,

        /// <summary>
        /// Барабан.
        /// </summary>
        Tumbler = 3,
    }
}
