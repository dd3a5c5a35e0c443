using System.Globalization;

namespace System.FastExtensions
{
    /// <summary>
    /// Разбор чисел описания, записанных десятично или с префиксом 0x.
    /// </summary>
    public static class FastStringExtensions
    {
        /// <summary>
        /// "16" and "0x10" both give 16; anything else throws <see cref="FormatException"/>.
        /// </summary>
        public static int ParseWithHexRecognitionAsInt(this string value)
        {
            var text = value.Trim();
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.Parse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)
                : int.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }
    }
}
