/*
 * Decides whether a visual control can be selected by checking whether it has click or press
 * actions.
 */
using System.Linq;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

internal sealed class CanControlBeSelectedSpecification : ISpecification<VisualControlModel>
{
    public bool IsSatisfied(VisualControlModel control)
    {
        const string shortClickKey = "ShortClick";
        const string longClickKey = "LongClick";
        const string pressedKey = "Pressed";

        // Each property must exist, be a PropertyActionGroup with a non-null ActionGroup, and
        // contain at least one action. Any one of the three is enough, and a missing property
        // counts as false.
        return (control.TryGetProperty(shortClickKey) is PropertyActionGroup { ActionGroup: { } shortClick } && shortClick.Actions.Any())
            || (control.TryGetProperty(longClickKey) is PropertyActionGroup { ActionGroup: { } longClick } && longClick.Actions.Any())
            || (control.TryGetProperty(pressedKey) is PropertyActionGroup { ActionGroup: { } pressed } && pressed.Actions.Any());
    }
}
