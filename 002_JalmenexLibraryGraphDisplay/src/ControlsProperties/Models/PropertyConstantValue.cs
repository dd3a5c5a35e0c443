/*
 * Property element for plain constant values shown through the property-grid value converter. Its
 * setter skips equal values, so repeated assignments raise no events.
 */
using System;
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
internal class PropertyConstantValue : BasePropertyElement
{
    [TypeConverter(typeof(PropertyGridValueConverter))]
    public override object Value
    {
        get => _value;
        set
        {
            if (Equals(_value, value))
                return;

            SetValue(value);
        }
    }

    public PropertyConstantValue(string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyConstantValue(BasePropertyElement other) : base(other)
    {
    }
}
