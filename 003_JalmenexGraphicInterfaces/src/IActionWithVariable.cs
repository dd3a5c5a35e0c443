namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Действие, связанное с переменной.
    /// </summary>
    public interface IActionWithVariable : IAction
    {

        /// <summary>
        /// Переменная, связанная с действием.
        /// </summary>
        IVariable Variable { get; }
    }
}
