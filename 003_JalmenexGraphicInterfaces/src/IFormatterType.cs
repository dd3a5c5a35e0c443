namespace Jalmenex.GraphicInterfaces {
    /// <summary>
    /// Тип форматтера.
    /// </summary>
    public interface IFormatterType {

        /// <summary>
        /// Тип.
        /// </summary>
        FormatterType FormatterType { get; set; }
    }
}
