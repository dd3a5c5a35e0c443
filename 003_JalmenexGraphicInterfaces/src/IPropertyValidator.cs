namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Валидатор для каждого свойства.
    /// </summary>
    public interface IPropertyValidator
    {

        /// <summary>
        /// Валидирует свойство.
        /// </summary>
        /// <param name="value">Значение свойства.</param>
        /// <param name="parent">Элемент-родитель.</param>
        void Validate(ref object value, IControl parent);
    }
}
