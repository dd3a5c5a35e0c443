using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorElementHeightLessQWidth : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorElementHeightLessQWidth.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorElementHeightLessQWidth(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newHeight">New height.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newHeight, VisualElementModel parent)
        {
            if (newHeight is IVariableDescriptor)
            {
                return;
            }

            uint height = Convert.ToUInt32(newHeight);
            uint width = parent.Width;
            // Caps height at half the width, computed in double so the uint subtraction cannot
            // wrap. Example: width 100 and height 60 give 50; width 101 also gives 50 after 50.5
            // is truncated.
            if (height - 0.5 * width > 0.001)
            {
                height = (uint)(0.5 * width);
            }

            newHeight = height;
        }
    }
}
