/*
 * Sets the inherited MinValue and MaxValue of RangeValidatorBase to 0 and 359 in the constructor,
 * passing the optional next validator to the base.
 */
using System;
using System.Windows;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class AngleValidator : RangeValidatorBase
    {
        public AngleValidator(BasePropertyValidator? next = null) 
            : base(next)
        {
            MinValue = 0;
            MaxValue = 359;
        }

    }
}
