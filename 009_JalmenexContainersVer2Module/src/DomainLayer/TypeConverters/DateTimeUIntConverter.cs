/*
 * Shows a uint count of seconds as a date and time counted from midnight on 1 January 2000, and
 * parses such text back into seconds. Conversions to other types, and from non-string values, fall
 * through to UInt32Converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public class DateTimeUIntConverter : UInt32Converter
    {
        private readonly DateTime _startingPointDateTime = new DateTime(2000, 1, 1, 0, 0, 0);

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            var dateTime = this._startingPointDateTime;
            // The value must be a boxed uint, since the cast unboxes. For example, 86400 gives 2
            // January 2000, 00:00:00, formatted with the given culture.
            dateTime = dateTime.AddSeconds(Convert.ToDouble((uint)value));

            return dateTime.ToString(culture);
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (!(value is string text))
            {
                return base.ConvertFrom(context, culture, value);
            }

            // DateTime.Parse uses the current culture here. A date before the starting point gives
            // negative seconds, which makes Convert.ToUInt32 throw OverflowException, and
            // fractional seconds are rounded to the nearest whole second.
            var totalSeconds = DateTime.Parse(text).Subtract(this._startingPointDateTime).TotalSeconds;
            return Convert.ToUInt32(totalSeconds);
        }
    }
}
