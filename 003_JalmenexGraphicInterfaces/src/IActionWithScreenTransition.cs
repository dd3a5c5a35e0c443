namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Действие, предполагающее производить переход между экранами.
    /// </summary>
    public interface IActionWithScreenTransition
    {

        /// <summary>
        /// Имя экрана.
        /// </summary>
        string ScreenFullName { get; }
    }
}
