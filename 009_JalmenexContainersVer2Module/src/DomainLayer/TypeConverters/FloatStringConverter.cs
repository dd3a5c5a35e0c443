/*
 * Validates typed text before turning it into a float through CultureIndependentFloatConverter.
 * The user gets a specific message for a misplaced minus, more than one decimal separator or a
 * disallowed character. Non-string input goes to the TypeConverter default. The constructor is
 * private, so the single shared object is reached through Instance.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ExternalInterfaces.TypeConverters;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public sealed class FloatStringConverter : TypeConverter
    {
        private static readonly TypeConverter _instance = new FloatStringConverter();

        /// <summary>
        /// Возвращает экземпляр преобразователя FloatStringConverter
        /// </summary>
        public static TypeConverter Instance => _instance;

        private FloatStringConverter() { }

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

            var strValue = value as string;

            if (strValue == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            // Surrounding spaces are removed before the checks, so " 1.5 " is not reported for its
            // spaces.
            strValue = strValue.Trim();

            // A minus is allowed only as the first character: "-1.5" passes, while "1-5" and "--1"
            // fail.
            if (strValue.LastIndexOf('-') > 0)
            {
                throw new FormatException(Resources.MinusMustBeAtFirst);
            }

            // Comma and dot both count as separators, so "1,5" and "1.5" pass but "1.2.3" and
            // "1,2.5" fail.
            if (strValue.ToCharArray().Count(item => item == ',' || item == '.') > 1)
            {
                throw new FormatException(Resources.DiscoverSomeSeparators);
            }

            CheckByPermittedSymbols(strValue);

            return CultureIndependentFloatConverter.Instance.ConvertFrom(context, culture, value);
        }

        private static void CheckByPermittedSymbols(string value)
        {
            // Only digits, separators and the minus are allowed, so exponents such as "1e5" and
            // inner spaces are rejected.
            var permittedSymbols = new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0', ',', '.', '-' };

            // Except yields distinct elements, so each bad character is listed once in the
            // message; an empty string passes every check here.
            var badSymbols = value.ToCharArray().Except(permittedSymbols).ToList();

            if (badSymbols.Count > 0)
            {
                throw new FormatException(string.Format(
                    Resources.WrongSymbols,
                    string.Join(",", badSymbols)));
            }
        }
    }
}
