/*
 * Rejects a character count that would leave no room for digits before the decimal point. The
 * count must be strictly greater than the control's precision, and the value itself is never
 * changed.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal class FloatCharactersCountValidator : BasePropertyValidator
    {
        public FloatCharactersCountValidator(BasePropertyValidator next = null)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
            IElementProperty? precisionProperty = parent.GetProperty(PrecisionPropertyName);
            // A parent without a precision property is treated as precision 0, so any count of 1
            // or more then passes.
            int precision = precisionProperty != null ? ToInt32(precisionProperty.Value, int.MinValue, int.MaxValue) : 0;
            int actualCharacterCount = ToInt32(newValue, int.MinValue, int.MaxValue);
            bool isCharacterCountLessOrEqualsPrecision = actualCharacterCount <= precision;
            // Example: with precision 2, a count of 2 throws ArgumentException and a count of 3
            // passes.
            if (isCharacterCountLessOrEqualsPrecision)
            {
                throw new ArgumentException(string.Format(Resources.CharactersCountValidationError));
            }
        }
    }
}
