/*
 * Decides whether a visual control can be selected. A control qualifies when its ShortClick,
 * LongClick or Pressed property is an action group holding at least one action.
 */
using System.Linq;
using DomainTemplates;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

internal sealed class CanControlBeSelectedSpecification : ISpecification<VisualControlModel>
{
    public bool IsSatisfied(VisualControlModel control)
    {
        // A missing property, a property of another type, or a null action group counts as having
        // no actions. Checking stops at the first property that qualifies.
        if (control.TryGetProperty("ShortClick") is PropertyActionGroup shortClick && shortClick.ActionGroup?.Actions.Any() == true) return true;
        if (control.TryGetProperty("LongClick") is PropertyActionGroup longClick && longClick.ActionGroup?.Actions.Any() == true) return true;
        return control.TryGetProperty("Pressed") is PropertyActionGroup pressed && pressed.ActionGroup?.Actions.Any() == true;
    }
}
