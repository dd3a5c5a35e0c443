/*
 * Shows a property as the fixed EditValue resource text whenever it is converted to a string.
 * Conversions to any other type are left to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters
{
    internal sealed class EditablePropertyTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        public override object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture,
                                         object value,
                                         Type destinationType)
        {
            // Non-string targets go to the base class, which throws NotSupportedException for
            // targets it cannot handle.
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            return Properties.Resources.EditValue;
        }
    }
}
