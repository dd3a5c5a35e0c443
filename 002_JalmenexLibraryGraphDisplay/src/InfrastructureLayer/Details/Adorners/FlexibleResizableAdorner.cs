/*
 * Draws a light-gray rectangle between StartPosition and EndPosition over the adorned element and
 * surrounds it with eight WPF thumbs: four at the corners and four at the edge midpoints, each
 * tied to a combination of sides. Dragging a thumb sends its drag change through OnThumbDrag. That
 * method asks ResizeAdornerService for new bounds, either freely or proportionally as the resize
 * control dictates, and raises Resizing with the result. Resized fires when the drag completes. A
 * dimension panel, added as the ninth visual child, shows X, Y, width and height while dragging
 * and is collapsed otherwise. The drag handlers never change StartPosition or EndPosition
 * themselves; new bounds arrive only through MoveAdornerTo.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Editor = Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.LibraryGraphDisplay.Controls;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Events;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    internal class FlexibleResizableAdorner : BaseAdorner, IResizableAdorner
    {
        /// <summary>
        /// Fallback scale factor for GetDraggedThumbPosition when the adorned element has no
        /// presentation source or composition target, so the device-to-logical conversion becomes
        /// identity.
        /// </summary>
        private const double DefaultDpi = 1.0;

        //the top edge thumb
        private readonly Thumb _top;

        //the left edge thumb
        private readonly Thumb _left;

        //the right edge thumb 
        private readonly Thumb _right;

        //the bottom thumb
        private readonly Thumb _bottom;

        //The top left thumb
        private readonly Thumb _topLeft;

        //the top right thumb
        private readonly Thumb _topRight;

        //the left bottom thumb
        private readonly Thumb _bottomLeft;

        //the right bottom thumb
        private readonly Thumb _bottomRight;

        //Defines an adorner line color
        private readonly Pen _borderPen = new Pen(Brushes.LightGray, 1);

        //The origin point used to convert screen coordinates
        private readonly Point _coordinatesStartPoint;

        /// <summary>
        /// Decides between proportional and free resizing and supplies the minimum model width and
        /// height. It is told to update after each accepted resize step.
        /// </summary>
        private readonly IFlexibleResizeControl _flexibleResizeControl;

        //All thumbs of the curent adorner
        private readonly VisualCollection _visualChildren;

        private readonly ResizeAdornerService _resizeAdornerService;

        private readonly DimensionPanelPresenter _dimensionPanelPresenter;

        /// <summary>
        /// Keeps each thumb's DragDelta lambda so ClearSubscriptions can detach the very same
        /// delegate instance; a new lambda would not unsubscribe.
        /// </summary>
        private readonly Dictionary<Thumb, DragDeltaEventHandler> _thumDragDeltaEventHandlers;

        /// <summary>
        /// Set on DragStarted; GetDraggedThumbPosition throws while this is still null.
        /// </summary>
        private Thumb _draggedThumb;

        /// <summary>
        /// Bounds captured at drag start; proportional resizing always computes from these rather
        /// than from the current bounds.
        /// </summary>
        private Point _dragEndPosition;

        private Point _dragStartPosition;

        /// <summary>
        /// The dragged thumb's position in the adorned element's unscaled coordinates at the moment
        /// the drag began.
        /// </summary>
        private Point _draggedThumbStartPoint;

        public event EventHandler Resized;

        /// <summary>
        /// Raised for each drag step the service accepts, carrying the new bounds and the relative
        /// point.
        /// </summary>
        public event EventHandler<ResizeEventArgs> Resizing;

        public FlexibleResizableAdorner(
            UIElement adornedElement,
            DimensionPanel dimensionPanel,
            DimensionPanelPresenter dimensionPanelPresenter,
            Point startPosition,
            Point endPosition,
            IFlexibleResizeControl flexibleResizeControl,
            ResizeAdornerService resizeAdornerService)
            : base(adornedElement)
        {
            // Only this dependency is null-checked; the service and resize control are stored as
            // given.
            _dimensionPanelPresenter = dimensionPanelPresenter ??
                                       throw new ArgumentNullException(nameof (dimensionPanelPresenter));

            _resizeAdornerService = resizeAdornerService;
            _flexibleResizeControl = flexibleResizeControl;

            StartPosition = startPosition;
            EndPosition = endPosition;
            // Origin passed to PointToScreen, so both the thumb and the adorned element report
            // their own top-left corner in screen coordinates.
            _coordinatesStartPoint = new Point(0, 0);
            _thumDragDeltaEventHandlers = new Dictionary<Thumb, DragDeltaEventHandler>();
            //Create and initialize thumbs whick defines the visual perspective of adorner
            _left = BuildAdornerCorner(Cursors.SizeWE, Editor.Sides.Left);
            _top = BuildAdornerCorner(Cursors.SizeNS, Editor.Sides.Top);
            _right = BuildAdornerCorner(Cursors.SizeWE, Editor.Sides.Right);
            _bottom = BuildAdornerCorner(Cursors.SizeNS, Editor.Sides.Bottom);
            // Corner thumbs combine two Sides flags so one drag moves two edges, and their cursor
            // shows the matching diagonal.
            _topLeft = BuildAdornerCorner(Cursors.SizeNWSE, Editor.Sides.Left | Editor.Sides.Top);
            _topRight = BuildAdornerCorner(Cursors.SizeNESW, Editor.Sides.Top | Editor.Sides.Right);
            _bottomLeft = BuildAdornerCorner(Cursors.SizeNESW, Editor.Sides.Left | Editor.Sides.Bottom);
            _bottomRight = BuildAdornerCorner(Cursors.SizeNWSE, Editor.Sides.Right | Editor.Sides.Bottom);
            
            // The panel starts hidden until a drag starts or a render happens while the left
            // button is down.
            _dimensionPanelPresenter.CollapsePanel();

            //Adds all chidren to the layer 
            _visualChildren = new VisualCollection(this)
            {
                //adorner corners
                _topLeft,
                _topRight,
                _bottomLeft,
                _left,
                _top,
                _right,
                _bottom,
                _bottomRight,
                dimensionPanel
            };
        }

        /// <summary>
        /// Reports zero while _visualChildren is still unassigned, before the constructor finishes.
        /// </summary>
        protected override int VisualChildrenCount =>
            _visualChildren?.Count ?? 0;

        protected override Visual GetVisualChild(int index) =>
            _visualChildren[index];

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // Rect built from two points contains both, so the border draws correctly whichever
            // corner lies up or left.
            var adornerRectangle = new Rect(StartPosition, EndPosition);
            dc.DrawRectangle(null, _borderPen, adornerRectangle);

            ArrangeDimensionsPanel(adornerRectangle);

            // Visibility follows the live mouse button on every render, so a render after release
            // hides the panel even without DragCompleted.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                _dimensionPanelPresenter.ShowPanel();
            }
            else
            {
                _dimensionPanelPresenter.CollapsePanel();
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Both corners shift by half the top-left thumb's size, which is used for all eight
            // thumbs, so each thumb centers on its point. Example: an 8x8 thumb with StartPosition
            // (100,50) is arranged at (96,46).
            var topLeftPoint = new Point(StartPosition.X - _topLeft.ActualWidth / 2, StartPosition.Y - _topLeft.ActualHeight / 2);
            var rightBottomPoint = new Point(EndPosition.X - _topLeft.ActualWidth / 2, EndPosition.Y - _topLeft.ActualHeight / 2);
            
            var adornerRectangle = new Rect(topLeftPoint, rightBottomPoint);

            var thumbSize = new Size(_topLeft.ActualWidth, _topLeft.ActualHeight);
            _topLeft.Arrange(new Rect(adornerRectangle.TopLeft, thumbSize));
            _topRight.Arrange(new Rect(adornerRectangle.TopRight, thumbSize));
            _bottomLeft.Arrange(new Rect(adornerRectangle.BottomLeft, thumbSize));
            _bottomRight.Arrange(new Rect(adornerRectangle.BottomRight, thumbSize));

            //the central thumbs location
            _top.Arrange(new Rect(new Point(Editor.ResizeHelper.GetCenter(adornerRectangle).X, adornerRectangle.Top), thumbSize)); 
            // Edge thumbs sit at the midpoint of their side, taken from the center of the already
            // shifted rectangle.
            _left.Arrange(new Rect(new Point(adornerRectangle.Left, Editor.ResizeHelper.GetCenter(adornerRectangle).Y), thumbSize));
            _right.Arrange(new Rect(new Point(adornerRectangle.Right, Editor.ResizeHelper.GetCenter(adornerRectangle).Y), thumbSize));
            _bottom.Arrange(new Rect(new Point(Editor.ResizeHelper.GetCenter(adornerRectangle).X, adornerRectangle.Bottom), thumbSize));
            return finalSize;
        }

        /// <summary>
        /// X and Y come straight from StartPosition, while width and height come from the
        /// normalized rectangle and so are never negative.
        /// </summary>
        private void ArrangeDimensionsPanel(Rect adornerRectangle)
        {
            _dimensionPanelPresenter.ChangeXValue(StartPosition.X);
            _dimensionPanelPresenter.ChangeYValue(StartPosition.Y);
            _dimensionPanelPresenter.ChangeWidthValue(adornerRectangle.Width);
            _dimensionPanelPresenter.ChangeHeightValue(adornerRectangle.Height);
            _dimensionPanelPresenter.ArrangePanel(StartPosition, EndPosition, AdornedElement.RenderSize);
        }

        //Defines and initializes adorner thumb
        private Thumb BuildAdornerCorner(Cursor customizedCursor, Editor.Sides sides)
        {
            var cornerThumb = new Thumb()
            {
                Cursor = customizedCursor
            };

            // The lambda captures this thumb's sides, so one shared handler knows which edges a
            // given thumb moves.
            _thumDragDeltaEventHandlers.Add(cornerThumb, new DragDeltaEventHandler((s, e) =>
            {
                OnThumbDrag(new Point(e.HorizontalChange, e.VerticalChange), sides);
            }));
            cornerThumb.DragDelta += _thumDragDeltaEventHandlers[cornerThumb];

            // Start and completion handlers are shared method groups, so they can be removed
            // without stored delegates.
            cornerThumb.DragStarted += OnThumbDragStarted;
            cornerThumb.DragCompleted += OnThumbDragCompleted;

            return cornerThumb;
        }

        //Defines a behavior during mouse drag on customized side
        private void OnThumbDrag(Point moveDelta, Editor.Sides sides)
        {
            // The proportional path works from drag-start bounds and the thumb's measured
            // position. The free path passes the reported change together with the current bounds.
            var resizingResult = _flexibleResizeControl.ShouldResizeProportionally
                ? ResizeProportonally(moveDelta, sides)
                : _resizeAdornerService.Resize(moveDelta, sides, StartPosition, EndPosition, _flexibleResizeControl.ModelMinWidth, _flexibleResizeControl.ModelMinHeight, AdornedElement.RenderSize);

            // A null result means the service produced no new bounds; nothing is raised and the
            // control is not updated.
            if (resizingResult is null)
            {
                return;
            }

            Resizing?.Invoke(this, new ResizeEventArgs(resizingResult.NewStartPosition, resizingResult.NewEndPosition, resizingResult.RelativePoint));

            // The control is updated only after Resizing listeners have run.
            _flexibleResizeControl.UpdateOnResizing();
        }

        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            _dimensionPanelPresenter.ShowPanel();

            _draggedThumb = sender as Thumb;

            // Captured before any movement, as the reference point for proportional resizing.
            _draggedThumbStartPoint = GetDraggedThumbPosition();

            _dragStartPosition = StartPosition;
            _dragEndPosition = EndPosition;
        }

        private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            _dimensionPanelPresenter.CollapsePanel();
            Resized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Converts the dragged thumb's top-left into the adorned element's unscaled coordinates by
        /// dividing the screen-space difference by the DPI factor times the canvas scale. Example:
        /// a difference of 300 px, a DPI factor of 1.5 and a Scale of 2 give 300 / (1.5 × 2) = 100.
        /// </summary>
        private Point GetDraggedThumbPosition()
        {
            if (_draggedThumb == null)
            {
                throw new InvalidOperationException();
            }

            var source = PresentationSource.FromVisual(AdornedElement);
            var dpiScaleFactorX = source?.CompositionTarget?.TransformToDevice.M11 ?? DefaultDpi;
            var dpiScaleFactorY = source?.CompositionTarget?.TransformToDevice.M22 ?? DefaultDpi;

            // Adorned elements that are not a DesignCanvas use a scale of 1.
            var designCanvasScale = (AdornedElement as DesignCanvas)?.Scale ?? 1.0;

            var absoluteThumbPosition = _draggedThumb.PointToScreen(_coordinatesStartPoint);
            var absoluteAdornedElementPosition = AdornedElement.PointToScreen(_coordinatesStartPoint);

            var x = (absoluteThumbPosition.X - absoluteAdornedElementPosition.X) / (dpiScaleFactorX * designCanvasScale);
            var y = (absoluteThumbPosition.Y - absoluteAdornedElementPosition.Y) / (dpiScaleFactorY * designCanvasScale);

            return new Point(x, y);
        }

        //Set the position for adorner 
        internal override void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint)
        {
            StartPosition = topLeftPoint;
            EndPosition = bottomRightPoint;

            var adornedElement = AdornedElement as FrameworkElement;
            // Transform.Inverse is null for a non-invertible transform, in which case the panel
            // keeps its previous transformation.
            if(adornedElement?.LayoutTransform.Inverse is Transform transform)
            {
                _dimensionPanelPresenter.ChangeTransformation(transform);
            }
            
            // InvalidateVisual also invalidates arrangement, so the thumbs, the border and the
            // panel all follow the new bounds.
            InvalidateVisual();
        }

        internal override void ClearSubscriptions()
        {
            // The dimension panel is skipped by the type test. Every thumb was built through
            // BuildAdornerCorner, so the dictionary lookup finds each one.
            foreach (var child in _visualChildren)
            {
                var thumb = child as Thumb;
                if(thumb is null)
                {
                    continue;
                }
                thumb.DragStarted -= OnThumbDragStarted;
                thumb.DragCompleted -= OnThumbDragCompleted;
                thumb.DragDelta -= _thumDragDeltaEventHandlers[thumb];
            }
        }

        private ResizeControlData ResizeProportonally(Point moveDelta, Editor.Sides sides)
        {
            var draggedThumbPosition = GetDraggedThumbPosition();

            // Adds the drag change to the thumb's current position and subtracts its drag-start
            // position. Example: start (100,50), current (100,50) and change (10,5) give (10,5).
            var movedDraggedThumbPosition = new Point(
                draggedThumbPosition.X + moveDelta.X - _draggedThumbStartPoint.X,
                draggedThumbPosition.Y + moveDelta.Y - _draggedThumbStartPoint.Y);

            return _resizeAdornerService.ResizeProportional(
                movedDraggedThumbPosition,
                sides,
                _dragStartPosition,
                _dragEndPosition,
                _flexibleResizeControl.ModelMinWidth,
                _flexibleResizeControl.ModelMinHeight,
                AdornedElement.RenderSize);
        }
    }
}
