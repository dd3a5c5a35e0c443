/*
 * Validator that rejects a new maximum unless it is strictly above the control's MinValue; a
 * control with no MinValue accepts any maximum that converts.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ValidatorMaxMinMax : BasePropertyValidator
    {
        public ValidatorMaxMinMax(BasePropertyValidator next = null)
            : base(next) { }

        protected override void CheckValue(ref object newMax, IControl parent)
        {
            ushort maximum = ToUInt16(newMax, 1);
            var min = parent.GetProperty("MinValue");
            if (min == null)
            {
                return;
            }
            // Equality also fails: a MinValue of 10 with a new maximum of 10 throws.
            if (ToUInt16(min.Value) >= maximum)
            {
                throw new ArgumentException(Resources.MaxLessMin);
            }
        }
    }
}
