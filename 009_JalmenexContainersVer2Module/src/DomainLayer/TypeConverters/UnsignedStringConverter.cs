/*
 * Checks typed text for an unsigned integer property before handing it to the converter from the
 * inherited BaseConverter. Only decimal digits, or hex digits after a 0x or 0X prefix, are
 * accepted. Non-string values skip the checks, and null throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public sealed class UnsignedStringConverter : Jalmenex.ExternalInterfaces.TypeConverters.BaseNumberConverter
    {
        public UnsignedStringConverter(TypeConverter converter) : base(converter) { }

        /// <inheritdoc/>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            var inputValue = value as string;

            if (inputValue == null)
            {
                return this.BaseConverter.ConvertFrom(context, culture, value);
            }

            // No minus is permitted, so "-5" is rejected with '-' listed as a bad character.
            var permittedSymbols = new List<char>
            {
                '1', '2', '3', '4', '5', '6', '7', '8', '9', '0'
            };

            // "0xFF" passes; the prefix is removed for the check only, and the base converter gets
            // the original text.
            if (inputValue.StartsWith("0x") || inputValue.StartsWith("0X"))
            {
                inputValue = inputValue.Substring(2);
                permittedSymbols.AddRange(new[] { 'A', 'a', 'B', 'b', 'C', 'c', 'D', 'd', 'E', 'e', 'F', 'f' });
            }

            var badSymbols = inputValue.ToCharArray().Except(permittedSymbols).ToList();

            // An empty string or a bare "0x" has no bad characters and reaches the base converter
            // as is.
            if (badSymbols.Count > 0)
            {
                throw new FormatException(string.Format(
                    Resources.WrongSymbols,
                    string.Join(",", badSymbols)));
            }

            return this.BaseConverter.ConvertFrom(context, culture, value);
        }
    }
}
