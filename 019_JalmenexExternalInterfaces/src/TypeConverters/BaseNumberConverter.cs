/*
 * Wraps another TypeConverter and can show numbers as hexadecimal text when HexFormat is set;
 * conversions to any type other than string go straight to the wrapped converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    public abstract class BaseNumberConverter : TypeConverter
    {
        private readonly TypeConverter _converter;
        private bool _hexFormat;

        public bool HexFormat
        {
            get { return _hexFormat; }
            set { _hexFormat = value; }
        }

        internal TypeConverter BaseConverter
        {
            get { return _converter; }
        }

        protected BaseNumberConverter(TypeConverter converter)
        {
            _converter = converter ?? throw new ArgumentNullException(nameof(converter));
        }

        /// <summary>
        /// Reports every type as convertible; whether a conversion succeeds is left to the wrapped
        /// converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return _converter.ConvertTo(context, culture, value, destinationType);
            }

            if (value == null)
            {
                return string.Empty;
            }

            // String input is parsed by the wrapped converter first, so hex formatting is applied
            // to a number rather than to text.
            if (value is string intVal)
            {
                value = _converter.ConvertFrom(intVal);
            }

            if (!_hexFormat)
            {
                return _converter.ConvertTo(context, culture, value, destinationType);
            }

            // The x format gives lowercase hex, so 255 becomes "0xff".
            return $"0x{value:x}";
        }
    }
}
