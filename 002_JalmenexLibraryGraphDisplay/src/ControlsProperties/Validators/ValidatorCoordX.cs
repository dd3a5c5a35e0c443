/*
 * Keeps a control's X coordinate at a point where its current width still fits on the screen,
 * moving it left when it would run past the right edge. The value is written back through the
 * inherited ToUInt16, with 0 and ScreenWidth minus Width as bounds.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ValidatorCoordX : BasePropertyValidator
    {
        public ValidatorCoordX(BasePropertyValidator? next = null) :base(next)
        {
        }

        protected override void CheckValue(ref object newCoordX, IControl parent)
        {
            var control = parent as LibraryGraphDisplay.Editors.Graphic.VisualControlModel;
            if (control == null)
                return;

            double width = control.Width;
            uint visualizationWidth = VisualizationAdapter.ScreenWidth;
            double posX = ToDouble(newCoordX, 0, visualizationWidth - width);

            // Example: ScreenWidth 800, Width 100 and X 750 give 700.
            if (posX > visualizationWidth || width + posX > visualizationWidth)
            {
                newCoordX = ToUInt16(visualizationWidth - width, 0, (ushort)(visualizationWidth - width));
            }
            else
            {
                newCoordX = ToUInt16(posX, 0, (ushort)(visualizationWidth - width));
            }
        }
    }
}
