/*
 * A selectable control that may handle a button event itself; the bool result reports whether it
 * did.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public interface IStateChangingByButtonControl : ISelectableControl
    {
        bool TryHandleButtonAction(ExecutableAction.ActionEvent eventType, Button button);
    }
}
