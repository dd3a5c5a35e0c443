/*
 * Extracts one culture's text from a string tagged with that culture's name, and returns the input
 * unchanged when it is null, empty or lacks either tag.
 */
namespace Jalmenex.General.Extensions
{
    using System;
    using System.Globalization;

    /// <summary>
    ///     扩展字符串的功能
    /// </summary>
    public sealed class ExtensionMethod
    {
        /// <summary>
        /// A private constructor means callers use only the static method.
        /// </summary>
        private ExtensionMethod()
        {
        }

        /// <summary>
        ///     获取子字符串,去掉国际化标记.
        /// </summary>
        /// <returns>返回不包含国际化标记的字符串.</returns>
        /// <param name="text">原字符串</param>
        /// <param name="culture">当前语言文化.</param>
        public static string SubString(string text, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // The culture name followed by "]" closes the opening tag.
                var s = culture.Name + "]";
                var i = text.IndexOf(s);

                if (i >= 0)
                {
                    var j = text.IndexOf("/" + s);
                    if (j >= 0)
                    {
                        i = i + s.Length;
                        // For "[en-US]Hello[/en-US]", i becomes 7 and j is 13, so the length is
                        // 13-1-7=5, giving "Hello"; the minus one drops the character before "/".
                        return text.Substring(i, j - 1 - i);
                    }
                }
            }
            return text;
        }
    }
}
