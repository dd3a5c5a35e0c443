using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorElementWidthMoreQHeight : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorElementWidthMoreQHeight.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorElementWidthMoreQHeight(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newWidth">New width.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newWidth, VisualElementModel parent)
        {
            if (newWidth is IVariableDescriptor)
            {
                return;
            }

            uint width = Convert.ToUInt32(newWidth);
            uint height = parent.Height;
            // Raises width to at least twice the height, computed in double so the uint
            // subtraction cannot wrap. Example: height 30 and width 50 give 60; width 80 stays 80.
            // A negative input throws OverflowException.
            if (width - 2.0 * height < 0.001)
            {
                width = (uint)(2.0 * height);
            }

            newWidth = width;
        }
    }
}
