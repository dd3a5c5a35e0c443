using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Checks a new maximum against the current minimum of an integer editor.
    /// </summary>
    [Serializable]
    internal sealed class ItegerMaxValueValidator : BasePropertyValidator
    {
        public ItegerMaxValueValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newMax, IControl parent)
        {
            IElementProperty? minProperty = parent.GetProperty(MinValuePropertyName);
            // Without a Min property the lower bound is int.MinValue, so this check cannot fail.
            int min = minProperty != null ? Convert.ToInt32(minProperty.Value) : int.MinValue;

            int validatableValue = ToInt32(newMax, int.MinValue, int.MaxValue);
            // A value equal to the minimum is allowed; a value below it throws ArgumentException
            // with the localized message.
            if (validatableValue < min)
            {
                throw new ArgumentException(Resources.MaxLessMin);
            }
        }
    }
}
