using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;
using Jalmenex.LibraryGraphDisplay.Properties;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator for element height.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorElementHeight : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorElementHeight.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorElementHeight(BasePropertyValidator next = null) : base(next)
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
            double coordY = parent.CoordinateY;
            uint screenHeight = VisualizationAdapter.ScreenHeight;
            // Zero is refused outright, and a negative input throws OverflowException in the
            // conversion above. Every other height is clamped rather than refused.
            if (height == 0)
            {
                throw new ArgumentException(Resources.UnacceptableValue);
            }

            // Both oversize cases give the space left below Y: with screen height 272 and Y 200,
            // height 300 or 100 becomes 72, while 50 stays 50.
            if (height > screenHeight)
            {
                newHeight = screenHeight - coordY;
            }
            else
            {
                if (height + coordY > screenHeight)
                {
                    newHeight = screenHeight - coordY;
                }
                else
                {
                    newHeight = height;
                }
            }
        }
    }
}
