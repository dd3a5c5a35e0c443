/*
 * Event data holding the old and new value; Canceled is the only settable member, so a handler can
 * flag the change.
 */
using System;

namespace Jalmenex.ExternalInterfaces;
public class ValueChangedEventArgs : EventArgs
{
    public ValueChangedEventArgs(object oldValue, object newValue)
    {
        OldValue = oldValue;
        NewValue = newValue;
    }

    public object OldValue { get; }

    public object NewValue { get; }

    public bool Canceled { get; set; }
}
