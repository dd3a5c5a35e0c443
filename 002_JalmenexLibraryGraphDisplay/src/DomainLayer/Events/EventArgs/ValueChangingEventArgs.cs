/*
 * Event data for a pending value change. Handlers read NewValue, which is read-only, and may set
 * Canceled.
 */
namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;

#nullable disable

public sealed class ValueChangingEventArgs : System.EventArgs
{
    public bool Canceled { get; set; }
    public object NewValue { get; }

    public ValueChangingEventArgs(object value)
    {
        NewValue = value;
    }
}
