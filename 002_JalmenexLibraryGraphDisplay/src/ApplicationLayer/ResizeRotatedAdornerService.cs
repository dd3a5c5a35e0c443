using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    /// <summary>
    /// Пропорциональное изменение размеров повёрнутого элемента управления.
    /// </summary>
    internal class ResizeRotatedAdornerService
    {
        /// <summary>
        /// The mouse offset is taken along the rotated side that is dragged; the opposite side stays in place
        /// and the sizes keep the ratio within the minimum and maximum.
        /// </summary>
        public AdornerRectangleData ResizeProportional(Point offset, Sides sides, AdornerRectangleData rectangleAtStart,
            Size areaSize, ProportionalRectangleData proportions)
        {
            // Angle is in degrees; axisX and axisY are unit vectors along the rectangle's own
            // width and height.
            double radians = rectangleAtStart.Angle * Math.PI / 180;
            Vector axisX = new(Math.Cos(radians), Math.Sin(radians));
            Vector axisY = new(-Math.Sin(radians), Math.Cos(radians));
            Vector mouse = new(offset.X, offset.Y);

            double width = rectangleAtStart.Width;
            double height = rectangleAtStart.Height;
            switch (sides)
            {
                // Vector * Vector is the dot product, so only the part of the mouse offset along
                // the rotated axis counts.
                case Sides.Left: width -= mouse * axisX; break;
                case Sides.Right: width += mouse * axisX; break;
                case Sides.Top: height -= mouse * axisY; break;
                case Sides.Bottom: height += mouse * axisY; break;
                // Other sides return the start rectangle unchanged.
                default: return rectangleAtStart;
            }

            // The other size follows the ratio: with a ratio of 2, a width of 120 gives a height
            // of 60.
            if (sides is Sides.Left or Sides.Right)
                height = width / proportions.WidthToHeightRatio;
            else
                width = height * proportions.WidthToHeightRatio;
            // One scale for both sizes keeps the ratio. It only shrinks to fit the maximum, and
            // the minimum, applied last, wins over it.
            double scale = Math.Min(1, Math.Min(proportions.MaxWidth / width, proportions.MaxHeight / height));
            scale = Math.Max(scale, Math.Max(proportions.MinWidth / width, proportions.MinHeight / height));
            width *= scale;
            height *= scale;

            // The center moves half the size change toward the dragged side, so the opposite side
            // stays and the other size grows evenly about the center. Width 100 → 120 on the right
            // moves the center 10 along axisX.
            Vector shift = sides switch
            {
                Sides.Left => -axisX * (width - rectangleAtStart.Width) / 2,
                Sides.Right => axisX * (width - rectangleAtStart.Width) / 2,
                Sides.Top => -axisY * (height - rectangleAtStart.Height) / 2,
                _ => axisY * (height - rectangleAtStart.Height) / 2
            };
            return new AdornerRectangleData(width, height, rectangleAtStart.Angle, rectangleAtStart.Center + shift);
        }
    }
}
