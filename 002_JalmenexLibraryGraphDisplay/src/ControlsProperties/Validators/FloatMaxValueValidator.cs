/*
 * Checks a new maximum against the control's current minimum and against a ceiling scaled down by
 * its precision, throwing ArgumentException on the first check that fails. The entered value is
 * only checked, never replaced.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class FloatMaxValueValidator : BasePropertyValidator
    {
        public FloatMaxValueValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newMax, IControl parent)
        {
            IElementProperty? minProperty = parent.GetProperty(MinValuePropertyName);
            // Without a minimum property, the lower bound falls back to int.MinValue.
            float min = minProperty != null ? Convert.ToSingle(minProperty.Value) : int.MinValue;

            IElementProperty? precisionProperty = parent.GetProperty(PrecisionPropertyName);
            // The ceiling shrinks by a factor of ten per decimal place. With precision 2 it is
            // int.MaxValue / 100, about 21474836.47, and with no precision property it is
            // int.MaxValue.
            double max = precisionProperty == null ? int.MaxValue : int.MaxValue / Math.Pow(10, Convert.ToInt32(precisionProperty.Value));

            double validatableValue = ToDouble(newMax, min, max);
            // Checks run in this order, so a maximum below the minimum reports MaxLessMin before
            // any range message.
            if (min > validatableValue)
            {
                throw new ArgumentException(Resources.MaxLessMin);
            }
            if (validatableValue > int.MaxValue)
            {
                throw new ArgumentException(string.Format(Resources.ErrorValueRange, min, max));
            }
            // This check adds a message only when precision is above 0, because with precision 0
            // the ceiling equals int.MaxValue.
            if (validatableValue > max)
            {
                throw new ArgumentException(string.Format(Resources.PrecisionMinMaxValidationError, min, max));
            }
        }
    }
}
