/*
 * Exposes settable focus, a read-only default-focus flag, and action group lookup by an event type
 * string.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public interface ISelectableControl
    {
        public bool IsFocused { get; set; }

        public bool IsDefaultFocused { get; }

        public IActionGroup GetActionGroup(string eventType);
    }
}
