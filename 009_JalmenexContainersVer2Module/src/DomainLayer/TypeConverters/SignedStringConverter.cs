/*
 * Checks typed text for a signed integer property before passing it to the converter from the
 * inherited BaseConverter. Text may be decimal with an optional leading minus, or hexadecimal
 * after a 0x or 0X prefix. Anything else is rejected with a message listing the bad characters.
 * Non-string values skip the checks, and null throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public sealed class SignedStringConverter : Jalmenex.ExternalInterfaces.TypeConverters.BaseNumberConverter
    {
        public SignedStringConverter(TypeConverter converter) : base(converter) { }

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

            // Runs before the prefix is removed, so "-12" passes while "1-2" and "0x-1" fail here.
            if (inputValue.LastIndexOf('-') > 0)
            {
                throw new FormatException(Resources.MinusMustBeAtFirst);
            }

            var permittedSymbols = new List<char>
            {
                '1', '2', '3', '4', '5', '6', '7', '8', '9', '0'
            };

            // Hex text may not carry a minus. "-0x10" does not start with the prefix, so its 'x'
            // is reported as a bad character.
            if (inputValue.StartsWith("0x") || inputValue.StartsWith("0X"))
            {
                inputValue = inputValue.Substring(2);
                permittedSymbols.AddRange(new[] { 'A', 'a', 'B', 'b', 'C', 'c', 'D', 'd', 'E', 'e', 'F', 'f' });
            }
            else
            {
                permittedSymbols.Add('-');
            }

            // Each bad character is listed once, since Except yields distinct elements.
            var badSymbols = inputValue.ToCharArray().Except(permittedSymbols).ToList();

            if (badSymbols.Count > 0)
            {
                throw new FormatException(string.Format(
                    Resources.WrongSymbols,
                    string.Join(",", badSymbols)));
            }

            // The base converter receives the original text, prefix included.
            return this.BaseConverter.ConvertFrom(context, culture, value);
        }
    }
}
