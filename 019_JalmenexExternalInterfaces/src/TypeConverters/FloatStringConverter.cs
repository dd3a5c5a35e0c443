/*
 * Converts between float and text independently of regional settings through one shared instance.
 * ConvertTo writes floats with the invariant culture. ConvertFrom trims the text, rejects more
 * than one separator and any symbol outside digits, separators, '-', 'E' and '+', and then
 * delegates to CultureIndependentFloatConverter, which maps a comma to a dot.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    /// <summary>
    /// Конвертер от строки к вещественному числу и наоборот, который не зависит от региональных настроек
    /// </summary>
    public sealed class FloatStringConverter : TypeConverter
    {
        private static readonly TypeConverter _instance = new FloatStringConverter();

        /// <summary>
        /// Экземпляр класса
        /// </summary>
        public static TypeConverter Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The private constructor leaves Instance as the only way to get this converter.
        /// </summary>
        private FloatStringConverter() {}

        #region Overrides of TypeConverter

        /// <summary>
        /// Конвертирует
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is float)
            {
                // "G" with the invariant culture always writes a dot, so 1.5f becomes "1.5"; large
                // or tiny values may use an exponent.
                return ((float)value).ToString("G", CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Конвертирует
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value)
        {
            // Null is rejected before any conversion.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Non-string values go to the base TypeConverter.
            if (value is not string str)
                return base.ConvertFrom(context, culture, value);
            
            // Both ends are trimmed, so " 2.5 " passes the checks.
            var text = str.Trim();

            // Проверяем кол-во разделителей в числе, оно не должно быть больше одного
            if(text.ToCharArray().Count(item => item == ',' || item == '.') > 1)
                throw new FormatException(Properties.Resources.DiscoverSomeSeparators);

            // Проверяем текст на наличие посторонних символов
            CheckByPermittedSymbols(text);

            // "3,14" is parsed as 3.14 after the comma becomes a dot.
            return CultureIndependentFloatConverter.Instance.ConvertFrom(context, culture, text);
        }

        #endregion
        
        private static void CheckByPermittedSymbols(string value)
        {
            // A lowercase 'e' and inner spaces are rejected, so "1E5" passes here and "1e5" does
            // not; a misplaced sign or 'E' passes here and fails later in parsing.
            char[] permittedSymbols =
            {
                '1', '2', '3', '4', '5', '6', '7', '8', '9', '0', ',', '.'
                , '-', 'E', '+'
            };
            // Except yields each wrong character once, in first-seen order.
            var wrongSymbols = value.ToCharArray().Except(permittedSymbols).ToList();
            if (wrongSymbols.Count > 0)
            {
                throw new FormatException(string.Format(Properties.Resources.WrongSymbols, string.Join(",", wrongSymbols)));
            }
        }
    }
}
