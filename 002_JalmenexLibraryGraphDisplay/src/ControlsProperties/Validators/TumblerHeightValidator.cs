/*
 * Validates a tumbler's height against the screen and its orientation. CheckValue reads the
 * control's stored ControlOrientation and requires a height of at least 2 for vertical and 1
 * otherwise. Zero or too-small values are rejected with an ArgumentException, and a height that
 * runs past the bottom screen edge is cut. The result is written back as a ushort.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class TumblerHeightValidator : BasePropertyValidator
    {
        public TumblerHeightValidator(BasePropertyValidator? next = null) 
            : base(next)
        {
        }
        protected override void CheckValue(ref object newHeight, IControl parent)
        {
            if (parent is not LibraryGraphDisplay.Editors.Graphic.VisualControlModel model)
                return;

            var propValue = parent.GetProperty(nameof(ControlOrientation))?.Value;
            if (propValue is not ControlOrientation currentOrientation)
                return;

            double posY = model.CoordinateY;
            uint maxHeight = VisualizationAdapter.ScreenHeight;
            double maxTumblerHeight = maxHeight - posY;
            // Uses the orientation already stored on the control, not one being changed in the
            // same edit.
            int minHeight = currentOrientation == ControlOrientation.Vertical ? 2 : 1;
            double height = ToDouble(newHeight, minHeight, maxTumblerHeight);

            if (height == 0)
            {
                throw new ArgumentException(Properties.Resources.UnacceptableValue);
            }

            if (height < minHeight)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, minHeight, maxTumblerHeight.ToString("F0")));
            }
            
            try
            {
                // Example: ScreenHeight 480, CoordinateY 400 and height 100 give 80, while a
                // height of 50 is kept as 50; overflow becomes the same range error.
                newHeight = height + posY > maxHeight ? Convert.ToUInt16(maxHeight - posY) : Convert.ToUInt16(height);
            }
            catch (Exception)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, minHeight, maxTumblerHeight.ToString("F0")));
            }
        }
    }
}
