/*
 * Event data holding a value, the property element it is meant for, and a control. All three are
 * fixed at construction, and with nullable checks off any of them may be null.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;

#nullable disable

internal sealed class SetValueToPropertyEventArgs : System.EventArgs
{
    public object Value { get; }
    public BasePropertyElement Property { get; }
    public IControl Control { get; }

    public SetValueToPropertyEventArgs(object value, BasePropertyElement property, IControl control)
    {
        Value = value;
        Property = property;
        Control = control;
    }
}
