/*
 * Turns a collection of control models into pasted-control data. Each visual control is wrapped in
 * VisualPastedControlData, and any other kind of control throws, so a paste either converts every
 * control or fails as a whole.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;

internal sealed class PastedControlsFactory : IPastedControlsFactory
{
    public IReadOnlyCollection<IPastedControlData> Create(IReadOnlyCollection<ControlModel> controls)
    {
        if (controls == null)
        {
            throw new ArgumentNullException(nameof(controls));
        }

        // ToArray runs the conversion immediately, so an unsupported control throws here rather
        // than later when a caller enumerates the result.
        return controls.Select(CreatePastedControl).ToArray();
    }

    private static IPastedControlData CreatePastedControl(ControlModel control)
    {
        return control is VisualControlModel visualControl
            ? new VisualPastedControlData(visualControl)
            : throw new NotSupportedException($"Control type {control.GetType().FullName} is not supported");
    }
}
