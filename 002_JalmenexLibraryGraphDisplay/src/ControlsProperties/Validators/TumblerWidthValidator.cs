/*
 * Validates a tumbler's width against the screen and its orientation, mirroring the height rule on
 * the other axis. CheckValue requires at least 2 for a horizontal tumbler and 1 otherwise, and
 * rejects zero or too-small values. A width that runs past the right screen edge is cut, and the
 * result is written back as a ushort. Parents that are not VisualControlModel, or that lack a
 * ControlOrientation value, are left as they are.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class TumblerWidthValidator : BasePropertyValidator
    {
        public TumblerWidthValidator(BasePropertyValidator? next = null) 
            : base(next)
        {
        }
        protected override void CheckValue(ref object newWidth, IControl parent)
        {
            if (parent is not LibraryGraphDisplay.Editors.Graphic.VisualControlModel model)
                return;

            var propValue = parent.GetProperty(nameof(ControlOrientation))?.Value;
            if (propValue is not ControlOrientation currentOrientation)
                return;
            
            double posX = model.CoordinateX;
            uint maxWidth = VisualizationAdapter.ScreenWidth;
            double maxTumblerWidth = maxWidth - posX;
            int minWidth = currentOrientation == ControlOrientation.Horizontal ? 2 : 1;
            double width = ToDouble(newWidth, minWidth, maxTumblerWidth);

            if (width == 0)
            {
                throw new ArgumentException(Properties.Resources.UnacceptableValue);
            }

            if (width < minWidth)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, minWidth, maxTumblerWidth .ToString("F0")));
            }
            
            try
            {
                // Example: ScreenWidth 800, CoordinateX 750 and width 120 give 50; overflow from
                // Convert.ToUInt16 becomes the same range error.
                newWidth = width + posX > maxWidth ? Convert.ToUInt16(maxWidth - posX) : Convert.ToUInt16(width);
            }
            catch (Exception)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, minWidth, maxTumblerWidth .ToString("F0")));
            }
        }
    }
}
