/*
 * Reports minimum size data for a pasted control, taking the clipboard-side wrapper rather than a
 * live control model.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface ICalculateControlMinimumSizeService
    {
        ControlMinimumSizeData GetMinimumSize(IPastedControlData control);
    }
}
