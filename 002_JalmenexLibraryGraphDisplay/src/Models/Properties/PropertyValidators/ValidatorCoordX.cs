using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorCoordX : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorCoordX.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorCoordX(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newCoordX">New X coordinate.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newCoordX, VisualElementModel parent)
        {
            if (newCoordX is IVariableDescriptor)
            {
                return;
            }

            uint width = parent.Width;
            // ToUInt16 throws OverflowException for negatives or values above 65535, so such input
            // never reaches the clamp.
            ushort coordX = Convert.ToUInt16(newCoordX);
            uint screenWidth = VisualizationAdapter.ScreenWidth;
            // Pulls X back so the right edge meets the screen edge: with screen width 480 and
            // element width 100, X 400 becomes 380.
            if (coordX > screenWidth || width + coordX > screenWidth)
            {
                newCoordX = screenWidth - width;
            }
            else
            {
                newCoordX = coordX;
            }
        }
    }
}
