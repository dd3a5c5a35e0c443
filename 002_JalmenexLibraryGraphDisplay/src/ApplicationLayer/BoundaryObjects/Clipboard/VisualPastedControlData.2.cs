using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    /// <summary>
    /// Управляет метаданными графического элемента управления.
    /// </summary>
    internal sealed class VisualPastedControlData : IPastedControlData
    {
        /// <summary>
        /// Возвращает вставленный в экран графический элемент управления.
        /// </summary>
        public VisualControlModel VisualControl { get; }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="control">Вставленный в экран графический элемент управления.</param>
        public VisualPastedControlData(VisualControlModel control)
        {
            // Rejecting null here guarantees VisualControl is never null for instances of this
            // class.
            VisualControl = control ?? throw new ArgumentNullException(nameof(control));
        }
    }
}
