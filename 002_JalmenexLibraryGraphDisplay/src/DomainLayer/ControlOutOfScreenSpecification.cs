using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

/// <summary>
/// A control that does not fit on the device's screen: it reaches past its right or bottom edge.
/// </summary>
internal sealed class ControlOutOfScreenSpecification : ISpecification<VisualControlModel>
{
    public bool IsSatisfied(VisualControlModel control)
        => control.CoordinateX + control.Width > VisualizationAdapter.ScreenWidth
           || control.CoordinateY + control.Height > VisualizationAdapter.ScreenHeight;
}
