namespace Jalmenex.GraphicInterfaces {
    /// <summary>
    /// Тип форматтера.
    /// </summary>
    public enum FormatterType : byte {

        /// <summary>
        /// Обычный.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Байтовый.
        /// </summary>
        Byte = 1,

        /// <summary>
        /// Изображение.
        /// </summary>
        Image = 2,

        /// <summary>
        /// Идентификатор экрана.
        /// </summary>
        ScreenId = 3,

        /// <summary>
        /// Перечисление.
        /// </summary>
        Enum = 4,

        /// <summary>
        /// Перечисление уровней доступа.
        /// </summary>
        AccessLevelsEnum = 5,

        /// <summary>
        /// Формат Pakbus.
        /// </summary>
        Pakbus = 6,

        /// <summary>
        /// Формат Pkhmi.
        /// </summary>
        Pkhmi = 7,

        /// <summary>
        /// Тип переменной; ссылка на переменную.
        /// </summary>
        Float = 8,
        Variable = 9
    }
}
