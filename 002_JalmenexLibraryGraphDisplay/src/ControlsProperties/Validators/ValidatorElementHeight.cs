using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ValidatorElementHeight : BasePropertyValidator
    {
        public ValidatorElementHeight(BasePropertyValidator? next = null) : base(next)
        {
        }

        protected override void CheckValue(ref object newHeight, IControl parent)
        {
            var control = parent as LibraryGraphDisplay.Editors.Graphic.VisualControlModel;
            if (control == null)
                return;
            
            uint visualizationHeight = VisualizationAdapter.ScreenHeight;
            double posY = control.CoordinateY;
            double height = ToDouble(newHeight, 1, visualizationHeight - posY);

            if (height == 0)
            {
                throw (new ArgumentException(Properties.Resources.UnacceptableValue));
            }

            try
            {
                if (height > visualizationHeight)
                {
                    newHeight = Convert.ToUInt16(visualizationHeight - posY);
                    return;
                }

                // Example: ScreenHeight 480, CoordinateY 400 and height 120 give 80.
                if (height + posY > visualizationHeight)
                {
                    newHeight = Convert.ToUInt16(visualizationHeight - posY);
                    return;
                }

                newHeight = Convert.ToUInt16(height);
            }
            catch (OverflowException)
            {
                // Only OverflowException is translated, for example when CoordinateY exceeds
                // ScreenHeight and the remaining space is negative; the message shows the range
                // from 1 to that space without decimals.
                throw (new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, 1, (visualizationHeight - posY).ToString("F0"))));
            }
        }
    }
}
