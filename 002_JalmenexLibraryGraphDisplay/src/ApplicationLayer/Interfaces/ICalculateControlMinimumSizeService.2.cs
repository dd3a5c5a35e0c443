using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Интерфейс, предоставляющий данные для вычисления минимального размера элемента управления.
    /// </summary>
    internal interface ICalculateControlMinimumSizeService
    {
        /// <summary>
        /// Computes the minimum size for a pasted control, taking its IPastedControlData wrapper.
        /// </summary>
        ControlMinimumSizeData GetMinimumSize(IPastedControlData control);
    }
}
