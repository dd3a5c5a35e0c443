using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;
using Jalmenex.LibraryGraphDisplay.Properties;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorNotZero : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorNotZero.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorNotZero(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newValue">New value.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newValue, VisualElementModel parent)
        {
            if (newValue is IVariableDescriptor)
            {
                return;
            }
            // Null passes without a check.
            if (newValue != null)
            {
                // Strings are parsed, so "0" is rejected too. A negative or out-of-range number
                // throws OverflowException instead of CantBeZero. newValue is never rewritten.
                uint value = Convert.ToUInt32(newValue);
                if (value == 0)
                {
                    throw new ArgumentException(Resources.CantBeZero);
                }
            }
        }
    }
}
