/*
 * Takes part in the validator chain, but its own CheckValue accepts every value without reading or
 * changing it.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal class IntegerCharactersCountValidator : BasePropertyValidator
    {
        public IntegerCharactersCountValidator(BasePropertyValidator next = null)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
        }
    }
}
