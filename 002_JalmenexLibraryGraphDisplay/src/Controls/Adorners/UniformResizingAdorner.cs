/*
 * Puts four 5×5 corner thumbs on a UI element and turns their drags into aspect-preserving resizes
 * of the element's DataContext, which must implement IResizable. Each drag starts with
 * CornerThumbOnDragStarted storing the width-to-height ratio in _currentElementRatio. Every
 * DragDelta handler then computes a new size that keeps that ratio and holds the edges opposite
 * the dragged corner fixed. It clamps the result against 0 and against ScreenWidth/ScreenHeight
 * minus the current coordinates, then hands uint values to IResizable.Resize. EnforceSize then
 * pins auto sizes and caps MaxWidth/MaxHeight. ArrangeOverride keeps the thumbs centered on the
 * element's corners, and the VisualCollection puts them in the visual tree.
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
    public class UniformResizingAdorner : Adorner
    {
        /// <summary>
        /// The four corner handles, each created once in the constructor through
        /// BuildAdornerCorner; readonly fields may be passed by ref only inside a constructor,
        /// which is what allows that call.
        /// </summary>
        private readonly Thumb _topLeft;
        private readonly Thumb _topRight;
        private readonly Thumb _bottomLeft;
        private readonly Thumb _bottomRight;
        /// <summary>
        /// Holds the thumbs as visual children; VisualChildrenCount and GetVisualChild expose it to
        /// WPF so the thumbs render and receive mouse input. Order follows the BuildAdornerCorner
        /// calls, so index 0 is _topLeft.
        /// </summary>
        private readonly VisualCollection _visualChildren;
        /// <summary>
        /// Width divided by height, captured when a drag starts; every DragDelta of that drag
        /// reuses it, so per-step rounding cannot drift the proportions. Example: a 200×100 element
        /// gives 2.
        /// </summary>
        private double _currentElementRatio;

        public UniformResizingAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);

            // Diagonal cursors match the corner: NW-SE for top-left and bottom-right, NE-SW for
            // the other two.
            BuildAdornerCorner(ref _topLeft, Cursors.SizeNWSE);
            BuildAdornerCorner(ref _topRight, Cursors.SizeNESW);
            BuildAdornerCorner(ref _bottomLeft, Cursors.SizeNESW);
            BuildAdornerCorner(ref _bottomRight, Cursors.SizeNWSE);

            _bottomLeft.DragDelta += HandleBottomLeft;
            _bottomRight.DragDelta += HandleBottomRight;
            _topLeft.DragDelta += HandleTopLeft;
            _topRight.DragDelta += HandleTopRight;
        }

        /// <summary>
        /// The top-left corner stays put, so only width and height change. Like every handler here,
        /// it quietly returns when the adorned element is not a FrameworkElement, the sender is not
        /// a Thumb or the DataContext is not IResizable.
        /// </summary>
        private void HandleBottomRight(object sender, DragDeltaEventArgs args)
        {
            if (AdornedElement is not FrameworkElement adornedElement || sender is not Thumb cornerThumb)
                return;

            if (adornedElement.DataContext is not IResizable resizableObjectGraphic)
                return;

            // Adds the drag to the element's current size, never going below the corner thumb's
            // own desired size.
            var newElementWidth = Math.Max(adornedElement.Width + args.HorizontalChange, cornerThumb.DesiredSize.Width);
            var newElementHeight = Math.Max(args.VerticalChange + adornedElement.Height, cornerThumb.DesiredSize.Height);

            // The dimension that grew relatively more decides, and the other is derived from the
            // ratio. Example with ratio 2 and a 200×100 element dragged by (+30, +5): 230/105 ≈
            // 2.19 is not below 2, so height becomes 230 / 2 = 115.
            if (newElementWidth / newElementHeight < _currentElementRatio)
            {
                newElementWidth = newElementHeight * _currentElementRatio;
            }
            else
            {
                newElementHeight = newElementWidth / _currentElementRatio;
            }

            // Limits come from the space below and to the right of the element (ScreenHeight −
            // CoordinateY, ScreenWidth − CoordinateX). Reaching one limit rederives the other
            // dimension from that limit and the ratio.
            if (newElementHeight >= resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY)
            {
                newElementWidth = (resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY) * _currentElementRatio;
            }

            if (newElementWidth >= resizableObjectGraphic.ScreenWidth - resizableObjectGraphic.CoordinateX)
            {
                newElementHeight = (resizableObjectGraphic.ScreenWidth - resizableObjectGraphic.CoordinateX) / _currentElementRatio;
            }

            // Rounded before the cast because Resize takes whole uint units.
            var finalElementWidth = (uint)(Math.Round(newElementWidth));
            var finalElementHeight = (uint)(Math.Round(newElementHeight));

            resizableObjectGraphic.Resize(resizableObjectGraphic.CoordinateX, resizableObjectGraphic.CoordinateY, finalElementWidth, finalElementHeight);

            EnforceSize(adornedElement, resizableObjectGraphic);
        }

        /// <summary>
        /// The top-right drag holds the bottom and left edges fixed, so a height change moves
        /// CoordinateY the opposite way.
        /// </summary>
        private void HandleTopRight(object sender, DragDeltaEventArgs args)
        {
            if (AdornedElement is not FrameworkElement adornedElement || sender is not Thumb cornerThumb)
                return;

            if (adornedElement.DataContext is not IResizable resizableObjectGraphic)
                return;

            double currentElementHeight = resizableObjectGraphic.Height;
            double currentElementUpperLeftCornerY = resizableObjectGraphic.CoordinateY; ;

            double currentElementLowerCornerY = currentElementUpperLeftCornerY + currentElementHeight;

            // Dragging up gives a negative VerticalChange, which grows the height, hence the
            // subtraction.
            var newElementHeight = Math.Round(Math.Max(adornedElement.Height - args.VerticalChange, cornerThumb.DesiredSize.Height));
            var newElementWidth = Math.Round(Math.Max(adornedElement.Width + args.HorizontalChange, cornerThumb.DesiredSize.Width));

            // The new top follows from keeping the bottom fixed. Example: CoordinateY 50 and
            // height 100 (bottom 150), dragged up by 20, give height 120 and top 50 − 20 = 30.
            double newTopLeftCornerY = Math.Round(currentElementUpperLeftCornerY - (newElementHeight - currentElementHeight));

            if (newElementWidth / newElementHeight <= _currentElementRatio)
            {
                newElementWidth = Math.Round(newElementHeight * _currentElementRatio);
            }
            else
            {
                // When width decides, the height is derived from it and the top is recomputed from
                // the fixed bottom edge.
                newElementHeight = Math.Round(newElementWidth / _currentElementRatio);
                newTopLeftCornerY = currentElementLowerCornerY - Math.Round(newElementHeight);
            }

            // A width reaching the space to the right rederives the height from that space and
            // moves the top again so the bottom stays in place.
            if (newElementWidth >= resizableObjectGraphic.ScreenWidth - resizableObjectGraphic.CoordinateX)
            {
                newElementHeight = (resizableObjectGraphic.ScreenWidth - resizableObjectGraphic.CoordinateX) / _currentElementRatio;
                newTopLeftCornerY = currentElementLowerCornerY - Math.Round(newElementHeight);
            }

            // If the top would cross 0, the element is pinned to the top and its height becomes
            // the old bottom (CoordinateY + Height), with width equal to that height times the
            // ratio. Example: CoordinateY 10, height 100 and ratio 2 give height 110, width 220
            // and CoordinateY 0.
            if (newTopLeftCornerY <= 0)
            {
                newElementWidth = currentElementLowerCornerY * _currentElementRatio;
            }

            var finalElementWidth = (uint)newElementWidth;
            var finalElementHeight = (newTopLeftCornerY > 0) ? (uint)newElementHeight : (uint)(currentElementHeight + currentElementUpperLeftCornerY);
            var finalCoordinateY = (newTopLeftCornerY > 0) ? (uint)newTopLeftCornerY : 0;

            resizableObjectGraphic.Resize(resizableObjectGraphic.CoordinateX, finalCoordinateY, finalElementWidth, finalElementHeight);

            EnforceSize(adornedElement, resizableObjectGraphic);
        }

        /// <summary>
        /// The top-left drag holds the right and bottom edges, so both coordinates move as the size
        /// changes, using the same fixed-edge arithmetic as HandleTopRight on both axes.
        /// </summary>
        private void HandleTopLeft(object sender, DragDeltaEventArgs args)
        {
            if (AdornedElement is not FrameworkElement adornedElement || sender is not Thumb cornerThumb)
                return;

            if (adornedElement.DataContext is not IResizable resizableObjectGraphic)
                return;

            double currentElementWidth = resizableObjectGraphic.Width;
            double currentElementLeftCornerX = resizableObjectGraphic.CoordinateX;
            double currentElementRightCornerX = currentElementLeftCornerX + currentElementWidth;

            double currentElementHeight = resizableObjectGraphic.Height;
            double currentElementUpperLeftCornerY = resizableObjectGraphic.CoordinateY;

            double currentElementLowerCornerY = currentElementUpperLeftCornerY + currentElementHeight;

            // Left and up drags give negative changes, which grow the element, hence the
            // subtractions.
            var newElementWidth = Math.Round(Math.Max(adornedElement.Width - args.HorizontalChange, cornerThumb.DesiredSize.Width));
            var newElementHeight = Math.Round(Math.Max(adornedElement.Height - args.VerticalChange, cornerThumb.DesiredSize.Height));

            double newTopLeftCornerY = currentElementUpperLeftCornerY - (newElementHeight - currentElementHeight);
            double newTopLeftCornerX = currentElementLeftCornerX - (newElementWidth - currentElementWidth);

            // The ratio decides which dimension is derived, and the corner coordinate on that axis
            // is recomputed from the fixed right or bottom edge.
            if (newElementWidth / newElementHeight <= _currentElementRatio)
            {
                newElementWidth = Math.Round(newElementHeight * _currentElementRatio);
                newTopLeftCornerX = currentElementRightCornerX - newElementWidth;
            }
            else
            {
                newElementHeight = (uint)Math.Round((newElementWidth / _currentElementRatio));
                newTopLeftCornerY = currentElementLowerCornerY - newElementHeight;
            }

            // If the left edge crosses 0, the widest fit equals the right edge position, so the
            // height is derived from it and the top moves to keep the bottom.
            if (newTopLeftCornerX <= 0)
            {
                newElementHeight = Math.Round(currentElementRightCornerX / _currentElementRatio);
                newTopLeftCornerY = currentElementLowerCornerY - newElementHeight;
            }

            // If the top crosses 0, the width comes from the bottom position times the ratio and
            // the left moves to keep the right edge. Both checks run in order, so this one can
            // override the values set by the left-edge check.
            if (newTopLeftCornerY <= 0)
            {
                newElementWidth = Math.Round((currentElementLowerCornerY * _currentElementRatio));
                newTopLeftCornerX = currentElementRightCornerX - newElementWidth;
            }

            // A coordinate at or below 0 becomes 0, and the size on that axis stretches to the
            // fixed far edge.
            var finalCoordinateX = (newTopLeftCornerX > 0) ? (uint)newTopLeftCornerX : 0;
            var finalCoordinateY = (newTopLeftCornerY > 0) ? (uint)newTopLeftCornerY : 0;
            var finalElementWidth = (newTopLeftCornerX > 0) ? (uint)newElementWidth : (uint)(currentElementWidth + currentElementLeftCornerX);
            var finalElementHeight = (newTopLeftCornerY > 0) ? (uint)newElementHeight : (uint)(currentElementHeight + currentElementUpperLeftCornerY);

            resizableObjectGraphic.Resize(finalCoordinateX, finalCoordinateY, finalElementWidth, finalElementHeight);

            EnforceSize(adornedElement, resizableObjectGraphic);
        }

        /// <summary>
        /// The bottom-left drag holds the right edge and the top, so only CoordinateX moves.
        /// </summary>
        private void HandleBottomLeft(object sender, DragDeltaEventArgs args)
        {
            if (AdornedElement is not FrameworkElement adornedElement || sender is not Thumb cornerThumb)
                return;

            if (adornedElement.DataContext is not IResizable resizableObjectGraphic)
                return;

            double currentElementWidth = resizableObjectGraphic.Width;
            double currentElementLeftCornerX = resizableObjectGraphic.CoordinateX;

            var newElementWidth = Math.Max(adornedElement.Width - args.HorizontalChange, cornerThumb.DesiredSize.Width);
            var newElementHeight = Math.Max(adornedElement.Height + args.VerticalChange, cornerThumb.DesiredSize.Height);

            double newTopLeftCornerX = currentElementLeftCornerX - (newElementWidth - currentElementWidth);
            double currentElementRightCornerX = currentElementLeftCornerX + currentElementWidth;

            // Below the ratio, the width is derived and the left edge is recomputed from the fixed
            // right edge; otherwise the height is derived.
            if (newElementWidth / newElementHeight < _currentElementRatio)
            {
                newElementWidth = newElementHeight * _currentElementRatio;

                newTopLeftCornerX = currentElementRightCornerX - newElementWidth;
            }
            else
            {
                newElementHeight = (uint)Math.Round(newElementWidth / _currentElementRatio);
            }

            // If the left edge crosses 0, the width is limited to the right edge position, and the
            // height is derived from that. Example: CoordinateX 20, width 100 and ratio 2 give
            // height 60.
            if (newTopLeftCornerX <= 0)
            {
                newElementHeight = Math.Round((currentElementWidth + currentElementLeftCornerX) / _currentElementRatio);
            }

            // A height reaching the space below rederives the width from that space and moves the
            // left edge to keep the right edge fixed.
            if (newElementHeight >= resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY)
            {
                newElementWidth = Math.Round((resizableObjectGraphic.ScreenHeight - resizableObjectGraphic.CoordinateY) * _currentElementRatio);
                newTopLeftCornerX = currentElementLeftCornerX - (newElementWidth - currentElementWidth);
            }

            // The same 0 rule as in HandleTopLeft applies: a non-positive left becomes 0 and the
            // width stretches to the right edge.
            var finalCoordinateX = (uint)Math.Round(newTopLeftCornerX > 0 ? newTopLeftCornerX : 0);
            var finalElementWidth = (uint)Math.Round(newTopLeftCornerX > 0 ? newElementWidth : currentElementWidth + currentElementLeftCornerX);
            var finalElementHeight = (uint)Math.Round(newElementHeight);

            resizableObjectGraphic.Resize(finalCoordinateX, resizableObjectGraphic.CoordinateY, finalElementWidth, finalElementHeight);

            EnforceSize(adornedElement, resizableObjectGraphic);
        }

        /// <summary>
        /// Centers each thumb rect on a corner of the adorned element's desired size, sizing the
        /// rect from the adorner's own DesiredSize. The ±0.5 puts each center half a unit inside
        /// the element: top-left at (0.5, 0.5), bottom-right at (width − 0.5, height − 0.5).
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double elementWidth = AdornedElement.DesiredSize.Width;
            double elementHeight = AdornedElement.DesiredSize.Height;

            var adornerWidth = DesiredSize.Width;
            var adornerHeight = DesiredSize.Height;

            var topLeftRect = new Rect(
                -adornerWidth / 2 + 0.5,
                -adornerHeight / 2 + 0.5,
                adornerWidth,
                adornerHeight);

            var topRightRect = new Rect(
                elementWidth - adornerWidth / 2 - 0.5,
                -adornerHeight / 2 + 0.5,
                adornerWidth,
                adornerHeight);

            var bottomLeftRect = new Rect(
                -adornerWidth / 2 + 0.5,
                elementHeight - adornerHeight / 2 - 0.5,
                adornerWidth,
                adornerHeight);

            var bottomRightRect = new Rect(
                elementWidth - adornerWidth / 2 - 0.5,
                elementHeight - adornerHeight / 2 - 0.5,
                adornerWidth,
                adornerHeight);

            _topLeft.Arrange(topLeftRect);
            _topRight.Arrange(topRightRect);
            _bottomLeft.Arrange(bottomLeftRect);
            _bottomRight.Arrange(bottomRightRect);

            return finalSize;
        }

        /// <summary>
        /// The null guard makes a repeated call for the same field do nothing. Each thumb gets a
        /// 5×5 size and hooks DragStarted, so a drag on any corner refreshes the ratio. It then
        /// joins _visualChildren, without which it would neither render nor receive drags.
        /// </summary>
        private void BuildAdornerCorner(ref Thumb cornerThumb, Cursor customizedCursor)
        {
            if (cornerThumb != null) return;

            cornerThumb = new Thumb { Cursor = customizedCursor };

            cornerThumb.Height  = cornerThumb.Width = 5;

            cornerThumb.DragStarted += CornerThumbOnDragStarted;

            _visualChildren.Add(cornerThumb);
        }

        private void CornerThumbOnDragStarted(object sender, DragStartedEventArgs dragStartedEventArgs)
        {
            // Falls back to 1 when the adorner has no height yet; dividing by 0 would give an
            // infinite or NaN ratio for the whole drag.
            _currentElementRatio = ActualHeight > 0 ? ActualWidth / ActualHeight : 1;
        }

        /// <summary>
        /// NaN Width/Height means auto sizing, and Equals is used because NaN == NaN is false.
        /// Pinning them to DesiredSize matters because the handlers add drag deltas to
        /// adornedElement.Width and Height, and a NaN would pass through Math.Max and the ratio
        /// math. The max sizes then cap the element to ScreenWidth/ScreenHeight minus its current
        /// coordinates.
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
                // Guards against being asked before the constructor has created the collection.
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
