namespace Jalmenex.GraphicInterfaces
{

    /// <summary>
    /// Состояние необязательной константы или переменной.
    /// </summary>
    public interface IConstantOptionalVariableState
    {

        /// <summary>
        /// Получает переменную.
        /// </summary>
        IVariable Variable { get; }

        /// <summary>
        /// Получает константу.
        /// </summary>
        float Constant { get; }

        /// <summary>
        /// Определяет является ли переменная пустой.
        /// </summary>
        bool VariableIsEmpty { get; }
    }
}
