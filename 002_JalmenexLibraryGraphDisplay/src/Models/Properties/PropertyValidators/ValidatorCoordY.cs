using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorCoordY : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorCoordY.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorCoordY(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newCoordY">New Y coordinate.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newCoordY, VisualElementModel parent)
        {
            if (newCoordY is IVariableDescriptor)
            {
                return;
            }

            uint height = parent.Height;
            // ToUInt16 throws OverflowException for negatives or values above 65535, so such input
            // never reaches the clamp.
            ushort coordY = Convert.ToUInt16(newCoordY);
            uint screenHeight = VisualizationAdapter.ScreenHeight;
            // Pulls Y back so the bottom edge meets the screen edge: with screen height 272 and
            // element height 60, Y 250 becomes 212.
            if (coordY > screenHeight || height + coordY > screenHeight)
            {
                newCoordY = screenHeight - height;
            }
            else
            {
                newCoordY = coordY;
            }
        }
    }
}
