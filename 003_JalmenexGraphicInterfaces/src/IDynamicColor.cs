namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Цвет, выбираемый по значению переменной.
    /// </summary>
    public interface IDynamicColor
    {

        /// <summary>
        /// Цвет.
        /// </summary>
        long Color { get; }

        /// <summary>
        /// Значение переменной, при котором выбирается цвет.
        /// </summary>
        uint BoundVariableValue { get; }
    }
}
