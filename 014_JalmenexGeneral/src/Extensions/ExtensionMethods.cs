using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Resources;

namespace Jalmenex.General.Extensions
{
    /// <summary>
    /// This class has some usefull Extension methods
    /// </summary>
    public static class ExtensionMethods
    {

        /// <summary>
        /// tomar un sub string dentro de otro
        /// </summary>
        /// <param name="text">text to cut</param>
        /// <param name="culture">culture to cut text</param>
        /// <returns></returns>
        public static string SubString(this string text, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // The tag is matched without its opening bracket, so the closing tag can be found
                // by prefixing a slash to the same string.
                string CultureNameFound = culture.Name + "]";
                int Start = text.IndexOf(CultureNameFound);
                if (Start >= 0)
                {
                    int End = text.IndexOf("/" + CultureNameFound);
                    // The extra 1 drops the "[" before the slash. For "[es-ES]Hola[/es-ES]", Start
                    // becomes 7, End is 12, and the length is 4, giving "Hola".
                    if (End >= 0)
                    {
                        //el inicio depende de la cultura encontrada
                        Start += CultureNameFound.Length;
                        //tomar cultura
                        return text.Substring(Start, (End - (1 + Start)));
                    }
                }
            }
            // Null, empty or untagged text comes back unchanged.
            return text;
        }
    }
}
