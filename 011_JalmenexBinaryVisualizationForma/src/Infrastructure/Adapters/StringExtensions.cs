/*
 * Removes Unicode format characters, such as the zero-width joiner, from a string.
 */
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public static class StringExtensions
    {
        public static string DeleteHiddenSymbols(this string input)
        {
            // When no such character is present, the same string is returned without allocating a
            // new one.
            if (!input.Any(c => System.Char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.Format))
            {
                return input;
            }

            return new string(input.Where(c => System.Char.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.Format).ToArray());
        }
    }
}
