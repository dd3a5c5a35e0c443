using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    /// <summary>
    /// Новые углы элемента управления, когда пользователь тянет сторону его рамки.
    /// </summary>
    public class ResizeAdornerService
    {
        /// <summary>
        /// Moves the dragged side by the delta, keeping the minimum size and the area; null when nothing changes.
        /// </summary>
        public ResizeControlData Resize(Point moveDelta, Sides sides, Point startPosition, Point endPosition,
            double minWidth, double minHeight, Size areaSize)
        {
            Point start = startPosition;
            Point end = endPosition;
            switch (sides)
            {
                case Sides.Left:
                    // The left side stays within the area and at least minWidth left of the right
                    // side; the right side does not move.
                    start.X = Clamp(start.X + moveDelta.X, 0, end.X - minWidth);
                    break;
                case Sides.Top:
                    start.Y = Clamp(start.Y + moveDelta.Y, 0, end.Y - minHeight);
                    break;
                case Sides.Right:
                    // If start.X + minWidth exceeds the area width, Clamp returns the lower bound,
                    // so the minimum size wins over the area.
                    end.X = Clamp(end.X + moveDelta.X, start.X + minWidth, areaSize.Width);
                    break;
                case Sides.Bottom:
                    end.Y = Clamp(end.Y + moveDelta.Y, start.Y + minHeight, areaSize.Height);
                    break;
                default:
                    return null;
            }

            // Null when clamping absorbed the whole delta, e.g. dragging the left side further
            // left while it is already at 0.
            if (start == startPosition && end == endPosition)
                return null;
            // The third argument is the corner of the dragged side: start for Left and Top, end
            // for Right and Bottom.
            return new ResizeControlData(start, end, sides is Sides.Left or Sides.Top ? start : end);
        }

        /// <summary>
        /// Resizes the rectangle of the drag's start by the drag's whole offset, keeping its proportions;
        /// the side opposite the dragged one stays in place.
        /// </summary>
        public ResizeControlData ResizeProportional(Point offset, Sides sides, Point startPosition, Point endPosition,
            double minWidth, double minHeight, Size areaSize)
        {
            // Width and height must be non-zero, because the scale divides by them.
            double width = endPosition.X - startPosition.X;
            double height = endPosition.Y - startPosition.Y;
            // Scale from the whole offset: width 100 with the right side dragged 20 to the right
            // gives 1.2; the left side dragged 20 to the right gives 0.8.
            double scale = sides switch
            {
                Sides.Left => (width - offset.X) / width,
                Sides.Right => (width + offset.X) / width,
                Sides.Top => (height - offset.Y) / height,
                Sides.Bottom => (height + offset.Y) / height,
                _ => 1
            };
            // Room up to the area border from the fixed side; a left drag can grow until X reaches
            // 0, so its limit is endPosition.X.
            double maxWidth = sides == Sides.Left ? endPosition.X : areaSize.Width - startPosition.X;
            double maxHeight = sides == Sides.Top ? endPosition.Y : areaSize.Height - startPosition.Y;
            scale = Math.Min(scale, Math.Min(maxWidth / width, maxHeight / height));
            // The lower bound is applied last, so the minimum size wins over the area. Example:
            // 100 × 50 with 150 × 60 of room caps the scale at 1.2.
            scale = Math.Max(scale, Math.Max(minWidth / width, minHeight / height));

            Point start = startPosition;
            // Start stays put and the rectangle grows right and down; Left and Top instead pin the
            // end on their own axis.
            Point end = new(startPosition.X + width * scale, startPosition.Y + height * scale);
            if (sides == Sides.Left)
            {
                start.X = endPosition.X - width * scale;
                end.X = endPosition.X;
            }
            else if (sides == Sides.Top)
            {
                start.Y = endPosition.Y - height * scale;
                end.Y = endPosition.Y;
            }

            return new ResizeControlData(start, end, sides is Sides.Left or Sides.Top ? start : end);
        }

        /// <summary>
        /// When min exceeds max the result is min.
        /// </summary>
        private static double Clamp(double value, double min, double max) => Math.Max(min, Math.Min(value, max));
    }
}
