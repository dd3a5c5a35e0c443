/*
 * Validator that rejects a new minimum unless it is strictly below the control's MaxValue; without
 * a MaxValue property, only the conversion of the new value applies.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ValidatorMinMinMax : BasePropertyValidator
    {
        public ValidatorMinMinMax(BasePropertyValidator next = null)
            : base(next) { }

        protected override void CheckValue(ref object newMin, IControl parent)
        {
            var minimum = ToUInt16(newMin, 0, 65534);
            var max = parent.GetProperty("MaxValue");
            if (max != null)
            {
                var maximum = ToUInt16(max.Value);
                // Example: a MaxValue of 100 accepts 99 but rejects 100.
                if (minimum >= maximum)
                {
                    throw new ArgumentException(Resources.MinMoreMax);
                }
            }
        }
    }
}
