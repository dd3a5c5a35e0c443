/*
 * Shows a color group in a property grid as one collapsed row that expands into a read-only child
 * per color. GetPropertiesSupported allows the expansion, GetProperties builds the children, and
 * ConvertTo supplies the collapsed row's text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ColorSelection;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters
{
    internal sealed class DynamicColorsConverter : TypeConverter
    {
        /// <summary>
        /// Holds one color code. Its attributes mark the row read-only and send its editing and
        /// text through ColorEditor and ColorCodeToStringConverter.
        /// </summary>
        private class ReadOnlyColorPropertyDescriptor : SimplePropertyDescriptor
        {
            private readonly long _value;

            public ReadOnlyColorPropertyDescriptor(string name, long value)
                : base(typeof(long),
                       name,
                       typeof(long),
                       new Attribute[]
                       {
                           new ReadOnlyAttribute(true),
                           new EditorAttribute(typeof(ColorEditor), typeof(UITypeEditor)),
                           new TypeConverterAttribute(typeof(ColorCodeToStringConverter))
                       })
            {
                _value = value;
            }

            /// <summary>
            /// Ignores the component and returns the code captured at construction.
            /// </summary>
            public override object GetValue(object component) => _value;

            public override void SetValue(object component, object value)
            {
                throw new NotImplementedException();
            }
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
                                                                   object value,
                                                                   Attribute[] attributes)
        {
            // A null value, or any value that is not an IColorGroup, gives an empty collection, so
            // the row has nothing to expand.
            if (!(value is IColorGroup colorGroup))
                return new PropertyDescriptorCollection(Array.Empty<ReadOnlyColorPropertyDescriptor>());

            // Each child is named after its color's bound variable value as text. For example, a
            // color bound to 3 appears as a row named "3" holding that color's code.
            var readOnlyProperties = colorGroup.Colors
                                               .Select((c) => new ReadOnlyColorPropertyDescriptor(c
                                                                                                      .BoundVariableValue
                                                                                                      .ToString(),
                                                            c.Color))
                                               .ToArray();

            return new PropertyDescriptorCollection(readOnlyProperties,
                                                    readOnly: true);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture,
                                         object value,
                                         Type destinationType)
        {
            // Returns the EditValue resource text for every value and destination type, so the row
            // shows that label instead of the group's contents.
            return Properties.Resources.EditValue;
        }
    }
}
