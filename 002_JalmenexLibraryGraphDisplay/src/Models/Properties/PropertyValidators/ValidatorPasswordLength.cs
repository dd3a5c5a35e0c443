using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorPasswordLength : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorPasswordLength.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorPasswordLength(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newString">New value.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newString, VisualElementModel parent)
        {
            if (newString is IVariableDescriptor)
            {
                return;
            }

            var passWord = newString as string;
            // Null and non-string values pass unchecked, so the length rule applies only to
            // literal text.
            if (passWord != null)
            {
                int length = passWord.Length;
                // Length counts UTF-16 chars in the inclusive range 4..6. An empty string and
                // "abc" throw, "abcd" and "abcdef" pass, and "abcdefg" throws.
                if (length < 4 || length > 6)
                {
                    throw new ArgumentException(Resources.PasswordMustHaveFrom4To6Symbols);
                }
            }
        }
    }
}
