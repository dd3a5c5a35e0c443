/*
 * Adds left and right edge thumbs to a UI element; dragging them changes the width of its
 * IResizable DataContext. Holding either Shift key also sets Height, keeping the width-to-height
 * ratio captured by CornerThumbOnDragStarted. HandleLeft keeps the right edge fixed and moves
 * CoordinateX through ResizeWidth, while HandleRight keeps the left edge and sets Width directly.
 * Both finish with EnforceSize. The thumbs sit at the top of each vertical edge and are exposed
 * through the VisualCollection.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

namespace Jalmenex.LibraryGraphDisplay.Controls.Adorners
{
    public class WidthResizingOnlyAdorner : Adorner
    {
        private readonly Thumb _left;
        private readonly Thumb _right;
        private readonly VisualCollection _visualChildren;
        /// <summary>
        /// Width divided by height at drag start; only read while Shift is held.
        /// </summary>
        private double _currentElementRatio;

        public WidthResizingOnlyAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);

            // Built right then left, so visual child 0 is _right.
            BuildAdornerCorner(ref _right, Cursors.SizeWE);
            BuildAdornerCorner(ref _left, Cursors.SizeWE);

            _left.DragDelta += HandleLeft;
            _right.DragDelta += HandleRight;
        }

        /// <summary>
        /// Starts from the model's Width rather than the element's and keeps the right edge fixed:
        /// a left drag (negative change) grows the width and lowers CoordinateX by the same amount.
        /// Example: CoordinateX 40, width 100 and a −10 drag give width 110 and CoordinateX 30.
        /// </summary>
        private void HandleLeft(object sender, DragDeltaEventArgs args)
        {
            if (AdornedElement is not FrameworkElement adornedElement || sender is not Thumb cornerThumb)
                return;

            if (adornedElement.DataContext is not IResizable resizableObjectGraphic)
                return;

            double currentElementWidth = resizableObjectGraphic.Width;
            double currentElementLeftCornerX = resizableObjectGraphic.CoordinateX;

            var newElementWidth = Math.Round(Math.Max(resizableObjectGraphic.Width - args.HorizontalChange, cornerThumb.DesiredSize.Width));

            double newTopLeftCornerX = currentElementLeftCornerX - (newElementWidth - currentElementWidth);

            uint finalElementWidth;
            uint finalCoordinateX;

            // With Shift held, height follows the new width through the ratio. A left edge
            // crossing 0 derives the height from the right edge position. A height reaching the
            // space below is capped there, and the width is rederived from it, moving the left
            // edge so the right edge stays fixed.
            if ((Keyboard.IsKeyDown(Key.LeftShift) ||
                Keyboard.IsKeyDown(Key.RightShift)))
            {
                var newElementHeight = newElementWidth / _currentElementRatio;
                if (newTopLeftCornerX <= 0)
                {
                    newElementHeight = Math.Round((currentElementWidth + currentElementLeftCornerX) / _currentElementRatio);
                }

                if (newElementHeight >= resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY)
                {
                    newElementHeight = resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY;
                    newElementWidth = Math.Round((resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY) * _currentElementRatio);
                    newTopLeftCornerX = currentElementLeftCornerX - (newElementWidth - currentElementWidth);
                }

                resizableObjectGraphic.Height = (uint)newElementHeight;
            }

            // A non-positive left edge snaps to 0, with the width stretched to the old right edge.
            finalElementWidth = (newTopLeftCornerX > 0) ? (uint)newElementWidth : (uint)(currentElementWidth + currentElementLeftCornerX);
            finalCoordinateX = (newTopLeftCornerX > 0) ? (uint)newTopLeftCornerX : 0;

            resizableObjectGraphic.ResizeWidth(finalCoordinateX, finalElementWidth);

            EnforceSize(adornedElement, resizableObjectGraphic);
        }


        /// <summary>
        /// The left edge stays put; the width grows with the drag from the element's current Width,
        /// no smaller than the thumb.
        /// </summary>
        private void HandleRight(object sender, DragDeltaEventArgs args)
        {
            if (AdornedElement is not FrameworkElement adornedElement || sender is not Thumb cornerThumb)
                return;

            if (adornedElement.DataContext is not IResizable resizableObjectGraphic)
                return;

            var newElementWidth = Math.Max(adornedElement.Width + args.HorizontalChange, cornerThumb.DesiredSize.Width);

            if ((Keyboard.IsKeyDown(Key.LeftShift) ||
               Keyboard.IsKeyDown(Key.RightShift)))
            {
                // With Shift held, height follows the ratio. A width past the space to the right
                // limits the height, and a height past the space below is capped there with the
                // width rederived. Example with ratio 2, CoordinateY 0 and ScreenHeight 150: width
                // 400 gives height 200, capped to 150 with width 300.
                var newElementHeight = newElementWidth / _currentElementRatio;

                if (newElementWidth > resizableObjectGraphic.ScreenWidth - resizableObjectGraphic.CoordinateX)
                {
                    newElementHeight = (resizableObjectGraphic.ScreenWidth - resizableObjectGraphic.CoordinateX) / _currentElementRatio;
                }

                if (newElementHeight > resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY)
                {
                    newElementHeight = resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY;
                    newElementWidth = (resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY) * _currentElementRatio;
                }

                resizableObjectGraphic.Height = (uint)(Math.Round(newElementHeight));
            }

            resizableObjectGraphic.Width = (uint)(newElementWidth);

            EnforceSize(adornedElement, resizableObjectGraphic);
        }

        /// <summary>
        /// Centers each thumb horizontally on the left or right edge of the element's desired
        /// width, with its top at 0; the rect size is the adorner's own DesiredSize.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double adornedWidth = AdornedElement.DesiredSize.Width;
            var cornerThumbWidth = DesiredSize.Width;
            var cornerThumbHeight = DesiredSize.Height;

            var leftRect = new Rect(
                -cornerThumbWidth / 2,
                0,
                cornerThumbWidth,
                cornerThumbHeight);

            var rightRect = new Rect(
                adornedWidth - cornerThumbWidth / 2,
                0,
                cornerThumbWidth,
                cornerThumbHeight);

            _left.Arrange(leftRect);
            _right.Arrange(rightRect);
            return finalSize;
        }

        private void BuildAdornerCorner(ref Thumb cornerThumb, Cursor customizedCursor)
        {
            if (cornerThumb != null) return;

            cornerThumb = new Thumb { Cursor = customizedCursor };

            cornerThumb.Height = cornerThumb.Width = 5;

            cornerThumb.DragStarted += CornerThumbOnDragStarted;

            _visualChildren.Add(cornerThumb);
        }

        private void CornerThumbOnDragStarted(object sender, DragStartedEventArgs dragStartedEventArgs)
        {
            // Falls back to 1 when the height is 0, so Shift-resizing never divides by zero.
            _currentElementRatio = ActualHeight > 0 ? ActualWidth / ActualHeight : 1;
        }

        /// <summary>
        /// As in UniformResizingAdorner, pins auto (NaN) sizes to DesiredSize so delta arithmetic
        /// works, and caps the max sizes to the space left from the current coordinates.
        /// </summary>
        private void EnforceSize(FrameworkElement adornedElement, ISizable element)
        {
            if (adornedElement.Width.Equals(Double.NaN))
                adornedElement.Width = adornedElement.DesiredSize.Width;

            if (adornedElement.Height.Equals(Double.NaN))
                adornedElement.Height = adornedElement.DesiredSize.Height;

            adornedElement.MaxHeight = element.ScreenHeight - element.CoordinateY;
            adornedElement.MaxWidth = element.ScreenWidth - element.CoordinateX;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                if (_visualChildren == null)
                    return 0;

                return _visualChildren.Count;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }
    }
}
