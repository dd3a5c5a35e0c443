/*
 * Accepts only strings made entirely of ASCII digits and Latin letters, checked byte by byte after
 * encoding to Windows-1251. Null, non-string values and the empty string pass, and nothing is
 * rewritten.
 */
using System;
using System.Text;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений значения графического элемента управления на отсутствие кириллических символов.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorNoCyrillique : BasePropertyValidator
    {
        public ValidatorNoCyrillique(BasePropertyValidator? next = null) :base(next)
        {
         
        }

        /// <summary>
        /// Определяет наличие кириллических символов
        /// </summary>
        protected override void CheckValue(ref object newString, IControl parent)
        {
            if (newString is string inputString)
            {
                // By default, an unmappable character encodes to a question-mark byte and is
                // rejected like any other punctuation.
                byte[] inputBytes = Encoding.GetEncoding(1251).GetBytes(inputString);

                for (uint symbolNum = 0; symbolNum < inputBytes.Length; symbolNum++)
                {
                    // The three ranges are ASCII '0' to '9', 'A' to 'Z' and 'a' to 'z', so spaces,
                    // underscores, punctuation and every Cyrillic letter throw on the first such
                    // byte.
                    bool condition = !(inputBytes[symbolNum] >= 48 && inputBytes[symbolNum] <= 57 ||
                                     inputBytes[symbolNum] >= 65 && inputBytes[symbolNum] <= 90 ||
                                     inputBytes[symbolNum] >= 97 && inputBytes[symbolNum] <= 122);

                    if (condition == true)
                    {
                        throw new ArgumentException(Properties.Resources.MustIncludeOnlyDigitsAndLatin);
                    }
                }
            }
        }
    }
}
