using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Checks a new maximum against the current minimum and against the highest value of the
    /// control's variable type (integers are unsigned 32-bit, reals reach float.MaxValue).
    /// </summary>
    [Serializable]
    internal sealed class VariableBasedMaxValueValidator : VariableBasedValidatorValidator
    {
        public VariableBasedMaxValueValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newMax, IControl parent)
        {
            IElementProperty? minProperty = parent.GetProperty(MinValuePropertyName);
            // Without a Min property the lower bound is float.MinValue.
            double min = minProperty != null ? Convert.ToDouble(minProperty.Value) : float.MinValue;
            // The control must have a VariableType property. Only BaseInteger and RealSingle have
            // a ceiling; any other type throws ArgumentOutOfRangeException.
            double max = (VariableType)parent.GetProperty("VariableType").Value switch
            {
                VariableType.BaseInteger => 4294967295d,
                VariableType.RealSingle => float.MaxValue,
                var variableType => throw new ArgumentOutOfRangeException(nameof(variableType), variableType, null),
            };

            double validatableValue = ToDouble(newMax, min, max);
            // MaxLessMin is checked first, so a maximum below the minimum reports that error even
            // when it is also out of range.
            if (validatableValue < min)
            {
                throw new ArgumentException(Resources.MaxLessMin);
            }
            // A value equal to the ceiling is allowed.
            if (validatableValue > max)
            {
                throw new ArgumentException(string.Format(Resources.ErrorValueRange, min, max));
            }
        }
    }
}
