/*
 * Stores a date as a UInt32 count of seconds from a fixed starting point. For string targets the
 * count is added to that point and formatted with the given culture, and date text is parsed back
 * into the count. All other targets and sources go to UInt32Converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    /// <summary>
    /// Конвертер значения типа UInt32 в значения типа DateTime
    /// </summary>
    public class DateTimeUIntConverter : UInt32Converter
    {
        private readonly DateTime _startingPointDateTime = new DateTime(2000, 1, 1, 0, 0, 0); // Стартовая дата для значения типа UInt32

        /// <summary>
        /// Конвертирует
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(String))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
            // The value must be a boxed uint, or the cast throws.
            return _startingPointDateTime.AddSeconds((UInt32)value).ToString(culture);
        }

        /// <summary>
        /// Конвертирует
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Parsing uses the current culture rather than the culture argument. Dates before
                // the starting point give negative seconds and make Convert.ToUInt32 throw an
                // OverflowException, while fractional seconds are rounded.
                return Convert.ToUInt32(DateTime.Parse((string)value).Subtract(_startingPointDateTime).TotalSeconds);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
