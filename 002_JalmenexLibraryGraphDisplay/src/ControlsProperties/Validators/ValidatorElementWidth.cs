using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ValidatorElementWidth : BasePropertyValidator
    {
        public ValidatorElementWidth(BasePropertyValidator next = null) :base(next)
        {
        }

        protected override void CheckValue(ref object newWidth, IControl parent)
        {
            var control = parent as LibraryGraphDisplay.Editors.Graphic.VisualControlModel;
            if (control == null)
                return;

            double posX = control.CoordinateX;
            uint visualizationWidth = VisualizationAdapter.ScreenWidth;
            double width = ToDouble(newWidth, 1, visualizationWidth - posX);

            if (width == 0)
            {
                throw (new ArgumentException(Properties.Resources.UnacceptableValue));
            }

            try
            {
                if (width > visualizationWidth)
                {
                    newWidth = Convert.ToUInt16(visualizationWidth - posX);
                    return;
                }

                // Example: ScreenWidth 800, CoordinateX 700 and width 150 give 100.
                if (width + posX > visualizationWidth)
                {
                    newWidth = Convert.ToUInt16(visualizationWidth - posX);
                    return;
                }

                newWidth = Convert.ToUInt16(width);
            }
            catch (Exception)
            {
                // Unlike the height validator, this catches any exception; the message gives the
                // range from 1 to the space left without decimals.
                throw (new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, 1, (visualizationWidth - posX).ToString("F0"))));
            }
        }
    }
}
