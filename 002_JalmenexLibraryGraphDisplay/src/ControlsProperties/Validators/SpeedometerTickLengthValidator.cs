/*
 * Sets MinValue 0 and MaxValue 100 on RangeValidatorBase in the constructor, with the optional
 * next validator handed on to the base.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class SpeedometerTickLengthValidator : RangeValidatorBase
    {
        public SpeedometerTickLengthValidator(BasePropertyValidator? next = null) 
            : base(next)
        {
            MinValue = 0;
            MaxValue = 100;
        }
    }
}
