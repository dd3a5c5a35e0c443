/*
 * Makes a property grid show one fixed resource text in place of the value. Conversion to string
 * always gives the EditValue resource, and every other target type is passed to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule.ElementProperties.Converters
{
    internal sealed class EditablePropertyTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);

            // Returns the same resource text for any value, including null.
            return Resources.EditValue;
        }
    }
}
