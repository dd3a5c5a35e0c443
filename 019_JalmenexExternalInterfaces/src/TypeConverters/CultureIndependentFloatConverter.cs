/*
 * Parses float text without regard to regional settings by turning every comma into a dot and
 * parsing with the invariant culture. Non-string values go to SingleConverter with the given
 * culture. One shared instance is exposed through Instance.
 */
using System.ComponentModel;
using System.Globalization;
using System;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    /// <summary>
    /// Конвретер для вещественных чисел, который не зависит от региональных настроек
    /// </summary>
    public class CultureIndependentFloatConverter : SingleConverter
    {
        private static readonly TypeConverter _instance = new CultureIndependentFloatConverter();

        /// <summary>
        /// Экзмепляр класса
        /// </summary>
        public static TypeConverter Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Конвертирует
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            try
            {
                if (value is string)
                {
                    // "1,5" becomes "1.5"; several commas all become dots, so the parse then
                    // fails.
                    var invariantText = ((string)value).Replace(',', '.');
                    return base.ConvertFrom(context, CultureInfo.InvariantCulture, invariantText);
                }
                return base.ConvertFrom(context, culture, value);
            }
            catch (Exception ex)
            {
                // A wrapped FormatException is replaced by one carrying the localized message; any
                // other inner exception is thrown on its own.
                if (ex.InnerException != null)
                {
                    if (ex.InnerException is FormatException)
                        throw new FormatException(Properties.Resources.WrongFloatFormat);
                    throw ex.InnerException;
                }
                // Without an inner exception the original is rethrown with its stack.
                throw;
            }
        }
    }
}
