/*
 * Property element for an image whose default is held as a Guid and which uses the Image
 * formatter; it is hidden from the property grid and ShouldSerializeValue is false for every
 * value.
 */
using System;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
    [Serializable]
    internal sealed class PropertyImage : BasePropertyElement
    {
        public PropertyImage(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
            // A string default must be in Guid format, or the Guid constructor throws
            // FormatException.
            if (DefaultValue is string)
            {
                DefaultValue = new Guid(DefaultValue as String);
            }
            _formatterType = FormatterType.Image;
        }


        public override bool ShouldSerializeValue()
        {
            return false;
        }

        public PropertyImage(BasePropertyElement other)
            : base(other) { }

        [Browsable(false)]
        public override object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Equal assignments, null to null included, return before SetValue.
                if (Equals(_value, value))
                {
                    return;
                }
                SetValue(value, true);
            }
        }
    }
}
