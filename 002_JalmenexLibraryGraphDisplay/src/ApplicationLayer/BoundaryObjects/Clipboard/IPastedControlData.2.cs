using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    /// <summary>
    /// Управляет метаданными графического элемента управления.
    /// </summary>
    internal interface IPastedControlData
    {
        /// <summary>
        /// Возвращает вставленный в экран графический элемент управления.
        /// </summary>
        VisualControlModel VisualControl { get; }
    }
}
