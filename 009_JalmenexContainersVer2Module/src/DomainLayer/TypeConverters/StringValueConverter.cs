/*
 * Displays a string value wrapped in double quotes and removes surrounding quotes when reading it
 * back, so abc shows as "abc" and returns as abc.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public class StringValueConverter : StringConverter
    {
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            var text = value as string;
            // Trim removes every leading and trailing quote, so ""a" gives a, while inner quotes
            // stay.
            return text != null ? text.Trim('\"') : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            // A null value shows as two quotes.
            return destinationType == typeof(string) ? $"\"{value}\"" : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
