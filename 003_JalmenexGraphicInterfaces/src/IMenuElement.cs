namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Элемент MenuString содержит текст, группу действий и необязательно переменную.
    /// </summary>
    public interface IMenuElement
    {

        /// <summary>
        /// Текст элемента.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Группа действий.
        /// </summary>
        IActionGroup ActionGroup { get; }

        /// <summary>
        /// Переменная.
        /// </summary>
        IVariable Variable { get; }
    }
}
