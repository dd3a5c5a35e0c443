/*
 * Constant property for boolean values shown through the bool converter. It inherits the
 * skip-if-equal rule of its base.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using System;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
internal class PropertyBooleanValue : PropertyConstantValue
{
    public PropertyBooleanValue(string name, GraphicInterfaces.VariableType typeProperty)
        : base(name, typeProperty)
    {
    }

    public PropertyBooleanValue(BasePropertyElement other)
        : base(other)
    {
    }

    [TypeConverter(typeof(PropertyBoolConverter))]
    public override object Value
    {
        get => _value;
        set
        {
            // Static Equals compares boxed booleans by value and handles null, so assigning the
            // same value raises no change events.
            if (!Equals(_value, value))
            {
                SetValue(value);
            }
        }
    }

}
