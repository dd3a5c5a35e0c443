/*
 * Checks a new minimum against the control's current maximum and against a floor scaled down by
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
    internal sealed class FloatMinValueValidator : BasePropertyValidator
    {
        public FloatMinValueValidator(BasePropertyValidator next) 
            : base(next)
        {
        }

        protected override void CheckValue(ref object newMin, IControl parent)
        {
            IElementProperty? maxProperty = parent.GetProperty(MaxValuePropertyName);
            // Without a maximum property, the upper bound falls back to int.MaxValue.
            float max = maxProperty != null ? Convert.ToSingle(maxProperty.Value) : int.MaxValue;

            IElementProperty? precisionProperty = parent.GetProperty(PrecisionPropertyName);
            // The floor shrinks toward zero by a factor of ten per decimal place. With precision 3
            // it is int.MinValue / 1000, about -2147483.648.
            double min = precisionProperty == null ? int.MinValue : int.MinValue / Math.Pow(10, Convert.ToInt32(precisionProperty.Value));

            double validatableValue = ToDouble(newMin, min, max);
            // Checks run in this order, so a minimum above the maximum reports MinMoreMax before
            // any range message.
            if (validatableValue > max)
            {
                throw new ArgumentException(Resources.MinMoreMax);
            }
            if (validatableValue < int.MinValue)
            { 
                throw new ArgumentException(string.Format(Resources.ErrorValueRange, min, max));
            }
            // This check adds a message only when precision is above 0, because with precision 0
            // the floor equals int.MinValue.
            if (validatableValue < min)
            {
                throw new ArgumentException(string.Format(Resources.PrecisionMinMaxValidationError, min, max));
            }
        }
    }
}
