using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Checks a new minimum against the current maximum and against the lowest value of the
    /// control's variable type.
    /// </summary>
    [Serializable]
    internal sealed class VariableBasedMinValueValidator : VariableBasedValidatorValidator
    {
        public VariableBasedMinValueValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newMin, IControl parent)
        {
            IElementProperty? maxProperty = parent.GetProperty(MaxValuePropertyName);
            // Without a Max property the upper bound is float.MaxValue.
            double max = maxProperty != null ? Convert.ToDouble(maxProperty.Value) : float.MaxValue;
            // The control must have a VariableType property; the floor for each type comes from
            // SelectAllowedMinValue.
            double min = SelectAllowedMinValue((VariableType)parent.GetProperty("VariableType").Value);

            double validatableValue = ToDouble(newMin, min, max);
            // MinMoreMax is checked first, so a minimum above the maximum reports that error even
            // when it is also out of range.
            if (validatableValue > max)
            {
                throw new ArgumentException(Resources.MinMoreMax);
            }
            if (validatableValue < min)
            {
                throw new ArgumentException(string.Format(Resources.ErrorValueRange, min, max));
            }
        }
    }
}
