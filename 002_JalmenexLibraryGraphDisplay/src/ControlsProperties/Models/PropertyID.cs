/*
 * Property element whose default is held as a Guid and which uses the Variable formatter; it is
 * hidden from the property grid, ShouldSerializeValue is false for every value, and only real
 * changes reach SetValue.
 */
using System;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
    [Serializable]
    internal sealed class PropertyID : BasePropertyElement
    {
        public PropertyID(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
            // A string default is parsed into a Guid; a string not in Guid format throws
            // FormatException.
            if (DefaultValue is string)
            {
                DefaultValue = new Guid(DefaultValue as String);
            }
            _formatterType = FormatterType.Variable;
        }

        public PropertyID(BasePropertyElement other)
            : base(other) { }

        public override bool ShouldSerializeValue()
        {
            return false;
        }

        [Browsable(false)]
        public override object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Static Equals treats two nulls as equal, so an equal assignment skips SetValue.
                if (Equals(_value, value))
                {
                    return;
                }
                SetValue(value, true);
            }
        }
    }
}
