/*
 * Requires a string value to be 4 to 6 characters long; null and non-string values pass without a
 * check.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ValidatorPasswordLength : BasePropertyValidator
    {
        public ValidatorPasswordLength(BasePropertyValidator? next = null) 
            : base(next)
        {
        }
        protected override void CheckValue(ref object newString, IControl parent)
        {
            var inputString = newString as string;
            if (inputString != null)
            {
                int length = inputString.Length;

                // Length counts UTF-16 code units, and the ArgumentException carries no message;
                // lengths 3 and 7 fail, while 4 through 6 pass.
                if (length < 4 || length > 6)
                {
                    throw (new ArgumentException());
                }
            }
        }

    }
}
