/*
 * Turns a read-only collection of control models into a read-only collection of pasted-control
 * data, such as VisualPastedControlData.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.Editors;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IPastedControlsFactory
    {
        IReadOnlyCollection<IPastedControlData> Create(IReadOnlyCollection<ControlModel> controls);
    }
}
