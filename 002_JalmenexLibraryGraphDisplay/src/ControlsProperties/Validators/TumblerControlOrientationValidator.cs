/*
 * Blocks an orientation change for a tumbler that is one unit thick and sits against the far
 * screen edge, by writing the current orientation back over the new value. The new value itself is
 * not inspected, and no exception is raised. Parents that are not VisualControlModel are left
 * untouched, as are controls whose ControlOrientation property is missing or not the enum.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class TumblerControlOrientationValidator : BasePropertyValidator
    {
        /// <summary>
        /// Tolerance for comparing double sizes and coordinates with exact values.
        /// </summary>
        private const double Precision = 0.0001;
        public TumblerControlOrientationValidator(BasePropertyValidator? next = null) 
            : base(next)
        {

        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
            if (parent is not LibraryGraphDisplay.Editors.Graphic.VisualControlModel model)
                return;

            var propValue = parent.GetProperty(nameof(ControlOrientation))?.Value;
            if (propValue is not ControlOrientation currentOrientation)
                return;

            bool CanNotChangeToVertical()
            {
                // Example: ScreenHeight 480, Height 1 and CoordinateY 479 on a horizontal tumbler
                // match this case, so it stays horizontal.
                return (currentOrientation == ControlOrientation.Horizontal) &&
                       (Math.Abs(model.Height - 1) < Precision) && 
                       (Math.Abs(model.CoordinateY - (VisualizationAdapter.ScreenHeight - model.Height )) < Precision);
            }

            bool CanNotChangeToHorizontal()
            { 
                return (currentOrientation == ControlOrientation.Vertical) &&
                       (Math.Abs(model.Width - 1) < Precision) && 
                       (Math.Abs(model.CoordinateX - (VisualizationAdapter.ScreenWidth - model.Width )) < Precision);
            }

            // The vertical case mirrors this on the X axis: Width 1 with CoordinateX at
            // ScreenWidth minus Width keeps a vertical tumbler vertical.
            if (CanNotChangeToVertical() || CanNotChangeToHorizontal())
                newValue = currentOrientation;
        }
    }
}
