/*
 * Describes a pasted control by exposing the visual control model it carries.
 */
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    internal interface IPastedControlData
    {
        VisualControlModel VisualControl { get; }
    }
}
