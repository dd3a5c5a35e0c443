/*
 * Accepts text only if every character is encodable in the code page given at construction and
 * none is in SystemSymbols. Each failing character is collected instead of stopping at the first
 * one. A single FormatException then lists all of them, each once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public class StringCodePageConverter : StringConverter
    {
        /// <summary>
        /// Brackets, semicolon, both slashes and the double quote are refused; the list is
        /// protected, so derived classes can change it.
        /// </summary>
        protected List<char> SystemSymbols = new List<char>()
        {
            '[', ']', ';', '\\', '/', '"',
        };
        private readonly int _codePage;

        public StringCodePageConverter(int codePage)
        {
            this._codePage = codePage;
        }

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

            // Non-string values are checked through their ToString text.
            var inputValue = value.ToString();

            var badSymbols = new List<char>();
            // Exception fallbacks make GetBytes throw on an unencodable character instead of
            // substituting one. An unknown code page makes GetEncoding throw before any character
            // is checked.
            var encoding = Encoding.GetEncoding(this._codePage, new EncoderExceptionFallback(), new DecoderExceptionFallback());
            foreach (var symbol in inputValue)
            {
                try
                {
                    // A refused symbol is thrown and caught just below, so it takes the same path
                    // as an encoding failure.
                    if (this.SystemSymbols.Contains(symbol))
                    {
                        throw new FormatException();
                    }

                    // Characters are encoded one UTF-16 unit at a time.
                    encoding.GetBytes(new[] { symbol });
                }
                catch
                {
                    badSymbols.Add(symbol);
                }
            }

            // Checks the value for the bad symbols
            if (badSymbols.Any())
            {
                throw new FormatException(string.Format(
                  Resources.WrongSymbols,
                  string.Join(" ", badSymbols.Distinct())));
            }

            // Valid text is returned unchanged.
            return inputValue;
        }
    }
}
