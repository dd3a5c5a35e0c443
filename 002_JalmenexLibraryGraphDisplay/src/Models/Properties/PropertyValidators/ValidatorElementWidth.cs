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
    internal sealed class ValidatorElementWidth : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorElementWidth.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorElementWidth(BasePropertyValidator next = null) : base(next)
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
            double coordX = parent.CoordinateX;
            uint screenWidth = VisualizationAdapter.ScreenWidth;
            // Zero is refused outright, and a negative input throws OverflowException in the
            // conversion above. Every other width is clamped rather than refused.
            if (width == 0)
            {
                throw new ArgumentException(Resources.UnacceptableValue);
            }
            // Both oversize cases give the space left right of X: with screen width 480 and X 400,
            // width 600 or 100 becomes 80, while 50 stays 50.
            if (width > screenWidth)
            {
                newWidth = screenWidth - coordX;
            }
            else
            {
                if (width + coordX > screenWidth)
                {
                    newWidth = screenWidth - coordX;
                }
                else
                {
                    newWidth = width;
                }
            }
        }
    }
}
