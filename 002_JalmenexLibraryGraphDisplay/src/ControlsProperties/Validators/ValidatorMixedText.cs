/*
 * Rejects text that mixes ASCII Latin letters with characters outside ASCII, judging by the
 * string's Windows-1251 bytes. Null and non-string values pass, and strings are never modified.
 */
using System;
using System.Text;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений значения графического элемента управления 
    /// на наличие в строке кириллических и латинских символов.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorMixedText : BasePropertyValidator
    {
        public ValidatorMixedText(BasePropertyValidator next = null) :base(next)
        {
        }

        /// <summary>
        /// Определяет наличие в строке кириллических и латинских символов.
        /// </summary>
        protected override void CheckValue(ref object newString, IControl parent)
        {
            var inputString = newString as string;
            if (inputString != null)
            {
                // By default, characters missing from code page 1251 are replaced by a
                // question-mark byte, which is ASCII and so never clears the first flag.
                byte[] inputBytes = Encoding.GetEncoding(1251).GetBytes(inputString);

                bool englishBoolean = true, russianBoolean = true;

                for (uint symbolNum = 0; symbolNum < inputBytes.Length; symbolNum++)
                {
                    // Any byte above 127, such as a Cyrillic letter, marks the string as not
                    // purely Latin; digits, spaces and ASCII punctuation affect neither flag.
                    if (inputBytes[symbolNum] > 127)
                    {
                        englishBoolean = false;
                    }
                    else if ((inputBytes[symbolNum] >= 'A' && inputBytes[symbolNum] <= 'Z') ||
                             (inputBytes[symbolNum] >= 'a' && inputBytes[symbolNum] <= 'z'))
                    {
                        russianBoolean = false;
                    }
                }

                // Example: "Abc1" and "Привет" pass, while "Привет A" clears both flags and
                // throws.
                if (!englishBoolean && !russianBoolean)
                {
                    throw new ArgumentException(Properties.Resources.MixedStringInputError);
                }
            }
        }

    }
}   
