namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Interfaces
{
    using Jalmenex.GraphicInterfaces;

    /// <summary>
    /// Интерфейс для элемента управления (контрола), который может выделяться
    /// в главном окне во вкладке Symbol.
    /// </summary>
    public interface ISelectableControl
    {
        /// <summary>
        /// Выделен или нет данный элемент управления (контрол).
        /// </summary>
        bool IsFocused { get; set; }

        /// <summary>
        /// Элемент управления (контрол), которая реализует интерфейс IControl и в
        /// которое добавятся такие методы и свойства, как события нажатия мыши.
        /// </summary>
        IControl ControlModel { get; }
    }
}
