/*
 * Wraps a single visual control model as pasted-control data. The constructor throws
 * ArgumentNullException on null, so VisualControl is never null once built.
 */
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    internal sealed class VisualPastedControlData : IPastedControlData
    {
        public VisualControlModel VisualControl { get; }

        public VisualPastedControlData(VisualControlModel control)
        {
            VisualControl = control ?? throw new ArgumentNullException(nameof(control));
        }
    }
}
