using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;


namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters
{
    /// <summary>
    /// Variable converter.
    /// </summary>
    internal sealed class PropertyVariableConverter : TypeConverter
    {
        /// <summary>
        /// Converts from source type to destination type.
        /// </summary>
        /// <param name="context">Description.</param>
        /// <param name="culture">Current culture.</param>
        /// <param name="value">Input value.</param>
        /// <param name="destinationType">Source type.</param>
        /// <returns>Result value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Anything that is not a variable descriptor, null included, is shown as the
                // EmptyVariable resource text; a descriptor is shown by its own ToString.
                if (!(value is IVariable))
                {
                    return Resources.EmptyVariable;
                }

                return value.ToString();
            }

            // Every other destination type is left to TypeConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
