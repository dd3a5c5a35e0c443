using System;
using Jalmenex.LibraryGraphDisplay.Classes;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorNotEmptyString : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorNotEmptyString.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorNotEmptyString(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newValue">New value.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newValue, VisualElementModel parent)
        {
            // There is no IVariableDescriptor check here; null and non-string values pass because
            // the as-cast yields null.
            string str = newValue as string;
            // Only an empty or all-whitespace string is refused, with an ArgumentException that
            // has no message; "a" and " a " pass.
            if (str != null && string.IsNullOrWhiteSpace(str))
            {
                throw new ArgumentException();
            }
        }
    }
}
