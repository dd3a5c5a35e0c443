namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Элемент строковой группы.
    /// </summary>
    public interface IStringGroupItem
    {

        /// <summary>
        /// Строковое значение.
        /// </summary>
        string StringValue { get; }

        /// <summary>
        /// Привязанное значение переменной.
        /// </summary>
        uint BindedVariableValue { get; }
    }
}
