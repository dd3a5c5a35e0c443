/*
 * Supplies the property-grid display for a transitions value. ConvertTo shows a set or not-set
 * text depending on whether the sequence holds any transitions. GetProperties expands a sequence
 * of variable transitions into one read-only string property per transition, named after its
 * target and valued with its variable's text. Values of any other type expand to no properties.
 */
using System.ComponentModel;
using System.Globalization;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor
{
    internal class TransitionsPropertyConverter : TypeConverter
    {
        /// <summary>
        /// Each descriptor holds a display string fixed at construction and ignores the component
        /// passed in. Writing throws NotSupportedException, in line with its ReadOnly attribute.
        /// </summary>
        private sealed class ReadOnlyTuplePropertyDescriptor : SimplePropertyDescriptor
        {
            private readonly string _value;

            public ReadOnlyTuplePropertyDescriptor(string name, string value)
                : base(typeof(string), name, typeof(string), new Attribute[] { new ReadOnlyAttribute(true) })
            {
                _value = value;
            }

            public override object GetValue(object? component)
            {
                return _value;
            }

            public override void SetValue(object? component, object? value)
            {
                throw new NotSupportedException();
            }
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext? context, object value, Attribute[]? attributes)
        {
            if (value is not IEnumerable<ITransitionByVariable> tuples)
            {
                return new PropertyDescriptorCollection(Array.Empty<ReadOnlyTuplePropertyDescriptor>());
            }
            var props = tuples.Select(t => new ReadOnlyTuplePropertyDescriptor(t.Target.ToString()!, $"{t.Variable}")).ToArray();
            // The true argument makes the returned collection read-only.
            return new PropertyDescriptorCollection(props, true);
        }

        public override object ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            // Null, a value of another type and an empty sequence all show the not-set text. Any
            // stops after the first element.
            if (value is not IEnumerable<ITransition> tuples || !tuples.Any())
            {
                return Resources.ValueIsNotSet;
            }
            return Resources.ValueIsSet;
        }
    }
}
