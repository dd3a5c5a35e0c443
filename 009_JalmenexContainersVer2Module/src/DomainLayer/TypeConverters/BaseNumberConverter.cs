/*
 * Wraps another TypeConverter to turn numbers into display text. The text is either what the
 * wrapped converter produces or, when HexFormat is set, lowercase hex with a 0x prefix. Only
 * ConvertTo is overridden: conversions to types other than string go straight to the wrapped
 * converter, and ConvertFrom falls to the TypeConverter default.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public abstract class BaseNumberConverter : TypeConverter
    {
        private readonly TypeConverter _converter;

        protected BaseNumberConverter(TypeConverter converter)
        {
            this._converter = converter ?? throw new ArgumentNullException(nameof(converter));
        }

        /// <summary>
        /// Получает\задает значение - является ли необходимо отображать зачения в HEX формате
        /// </summary>
        public bool HexFormat { get; set; } = false;

        /// <summary>
        /// Получает базовый TypeConverter, с помощью которого необходимо выполнить преобразования в тип строки
        /// </summary>
        internal TypeConverter BaseConverter
        {
            get
            {
                return this._converter;
            }
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return this._converter.ConvertTo(context, culture, value, destinationType);
            }

            // Null shows as an empty cell instead of reaching the wrapped converter.
            if (value == null)
            {
                return string.Empty;
            }

            if (value is string input)
            {
                // A string is first parsed by the wrapped converter, without context or culture,
                // so the hex branch formats a number rather than text.
                value = this._converter.ConvertFrom(input);
            }

            // Example: 255 with HexFormat gives "0xff"; without it, the result is the wrapped
            // converter's text, such as "255".
            return  !this.HexFormat ?
                this._converter.ConvertTo(context, culture, value, destinationType)
                :
                $"0x{value:x}";
        }
    }
}
