using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorFontSize : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorFontSize.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorFontSize(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newFontSize">New font size.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newFontSize, VisualElementModel parent)
        {
            if (newFontSize is IVariableDescriptor)
            {
                return;
            }

            // Convert.ToByte throws OverflowException for negatives or values above 255, so 300
            // fails instead of being clamped.
            byte fontSize = Convert.ToByte(newFontSize);
            // Clamps to 13..32 inclusive and always writes back a byte: 8 becomes 13, 40 becomes
            // 32, 20 stays 20.
            if (fontSize < 13)
            {
                newFontSize = (byte) 13;
            }

            else if (fontSize > 32)
            {
                newFontSize = (byte) 32;
            }
            else
            {
                newFontSize = fontSize;
            }
        }
    }
}
