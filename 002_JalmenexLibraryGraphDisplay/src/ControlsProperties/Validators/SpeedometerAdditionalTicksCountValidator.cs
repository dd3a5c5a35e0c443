/*
 * Sets MinValue 0 and MaxValue 10 on RangeValidatorBase; the next validator has no default and
 * must be passed, though it may be null.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class SpeedometerAdditionalTicksCountValidator : RangeValidatorBase
    {
        public SpeedometerAdditionalTicksCountValidator(BasePropertyValidator? next) 
            : base(next)
        {
            MinValue = 0;
            MaxValue = 10;
        }
    }
}
