/*
 * Clamps a font size into the range 13 to 32 and writes it back as a byte, without looking at the
 * parent.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений размера шрифта графического элемента управления
    /// </summary>
    [Serializable]
    internal sealed class ValidatorFontSize : BasePropertyValidator
    {
        public ValidatorFontSize(BasePropertyValidator next = null) :base(next)
        {
         
        }
        protected override void CheckValue(ref object newFontSize, IControl parent)
        {
            // Convert.ToByte throws for values outside 0 to 255 or for non-numeric input, and the
            // exception is not caught here; 40 becomes 32 and 10 becomes 13.
            byte fontSize = Convert.ToByte(newFontSize);
            if (fontSize < 13)
            {
                newFontSize = (byte)13;
                return;
            }

            if (fontSize > 32)
            {
                newFontSize = (byte)32;
                return;
            }

            newFontSize = fontSize;
        }
    }
}
