/*
 * Sets MinValue 2 and MaxValue 21 on RangeValidatorBase; the next validator has no default and
 * must be passed, though it may be null.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class SpeedometerMajorTicksCountValidator : RangeValidatorBase
    {
        public SpeedometerMajorTicksCountValidator(BasePropertyValidator? next) 
            : base(next)
        {
            MinValue = 2;
            MaxValue = 21;
        }
    }
}
