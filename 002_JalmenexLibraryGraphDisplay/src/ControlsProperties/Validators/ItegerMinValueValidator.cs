using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Checks a new minimum against the current maximum of an integer editor.
    /// </summary>
    [Serializable]
    internal sealed class ItegerMinValueValidator : BasePropertyValidator
    {
        public ItegerMinValueValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newMin, IControl parent)
        {
            IElementProperty? maxProperty = parent.GetProperty(MaxValuePropertyName);
            // Without a Max property the upper bound is int.MaxValue, so this check cannot fail.
            int max = maxProperty != null ? Convert.ToInt32(maxProperty.Value) : int.MaxValue;

            int validatableValue = ToInt32(newMin, int.MinValue, int.MaxValue);
            // A value equal to the maximum is allowed; a value above it throws ArgumentException
            // with the localized message.
            if (validatableValue > max)
            {
                throw new ArgumentException(Resources.MinMoreMax);
            }
        }
    }
}
