/*
 * Draws a light-gray bounding rectangle around an ellipse, with eight resize thumbs on its corners
 * and edge midpoints, two sector thumbs on the arc end points, and a dimension panel showing
 * position and size. A resize-thumb drag is turned into new bounds by ResizeAdornerService and
 * raised as Resizing. The adorner's own StartPosition and EndPosition change only through
 * MoveAdornerTo, which then re-renders. A sector-thumb drag computes an angle with
 * CalculateAngleService and writes it into the ellipse view model. Every drag first records the
 * dragged thumb and its start position, which the later delta handlers read. ClearSubscriptions
 * detaches every handler this class attached.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    using ApplicationLayer;
    using ApplicationLayer.BoundaryObjects;
    using Controls;
    using Editors.Graphic;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Adapters.Presenters;
    using Adapters.ViewModels.Editor;
    using Events;

    internal class CircleAdorner : BaseAdorner, IResizableAdorner
    {
        /// <summary>
        /// Scale factor used when the adorned element has no presentation source, so screen offsets
        /// are then taken unchanged.
        /// </summary>
        private const double DefaultDpi = 1;
        /// <summary>
        /// Side length of the sector thumb rectangle; CalculateDraggedAngle also adds half of it to
        /// move from the thumb's corner to its center.
        /// </summary>
        private const double DefaultThumbSize = 7;
        private readonly VisualCollection _visualChildren;
        private readonly Thumb _topLeft;
        private readonly Thumb _topRight;
        private readonly Thumb _bottomLeft;
        private readonly Thumb _bottomRight;
        private readonly Thumb _left;
        private readonly Thumb _right;
        private readonly Thumb _bottom;
        private readonly Thumb _top;
        private readonly Thumb _sectorBegin;
        private readonly Thumb _sectorEnd;
        /// <summary>
        /// Keeps the lambda built for each resize thumb, because ClearSubscriptions can only detach
        /// a lambda by holding the same delegate instance.
        /// </summary>
        private readonly Dictionary<Thumb, DragDeltaEventHandler> _thumDragDeltaEventHandlers;
        protected readonly DimensionPanelPresenter _dimensionPanelPresenter;
        private readonly ResizeAdornerService _resizeAdornerService;
        private readonly CalculateAngleService _calculateAngleService;
        private readonly EllipseViewModel _ellipseViewModel;
        /// <summary>
        /// Set on DragStarted and read by GetDraggedThumbPosition, which throws while this is still
        /// null.
        /// </summary>
        private Thumb _draggedThumb;
        private Point _draggedThumbStartPoint;
        private Point _dragStartPosition;
        private Point _dragEndPosition;
        private readonly Pen _borderPen = new Pen(Brushes.LightGray, 1);
        /// <summary>
        /// Origin passed to PointToScreen, so the screen point returned is the top-left corner of
        /// the element.
        /// </summary>
        private readonly Point _coordinatesStartPoint;

        public event EventHandler<ResizeEventArgs> Resizing;
        public event EventHandler Resized;

        public CircleAdorner(UIElement adornedElement, DimensionPanel dimensionPanel, DimensionPanelPresenter dimensionPanelPresenter, 
            Point startPosition, Point endPosition, EllipseViewModel ellipseViewModel, ResizeAdornerService resizeAdornerService, 
            CalculateAngleService calculateAngleService) : base(adornedElement)
        {
            _dimensionPanelPresenter = dimensionPanelPresenter ?? throw new ArgumentNullException(nameof(dimensionPanelPresenter));

            _resizeAdornerService = resizeAdornerService;
            _calculateAngleService = calculateAngleService;
            _ellipseViewModel = ellipseViewModel;
            // Both subscriptions are removed again in ClearSubscriptions.
            _ellipseViewModel.EllipseTypeChanged += OnEllipseTypeChanged;
            _ellipseViewModel.EllipseAngleChanged += OnEllipseAngleRestored;
            MinHeight = ellipseViewModel.MinHeight;
            MinWidth = ellipseViewModel.MinWidth;
            StartPosition = startPosition;
            EndPosition = endPosition;
            _coordinatesStartPoint = new Point(0, 0);
            // Must exist before the BuildAdornerCorner calls below, since each of them adds its
            // handler to this dictionary.
            _thumDragDeltaEventHandlers = new Dictionary<Thumb, DragDeltaEventHandler>();

            _topLeft = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Left | Sides.Top);
            _topRight = BuildAdornerCorner(Cursors.SizeNESW, Sides.Top | Sides.Right);
            _bottomLeft = BuildAdornerCorner(Cursors.SizeNESW, Sides.Left | Sides.Bottom);
            _bottomRight = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Right | Sides.Bottom);
            _left = BuildAdornerCorner(Cursors.SizeWE, Sides.Left);
            _top = BuildAdornerCorner(Cursors.SizeNS, Sides.Top);
            _right = BuildAdornerCorner(Cursors.SizeWE, Sides.Right);
            _bottom = BuildAdornerCorner(Cursors.SizeNS, Sides.Bottom);
            // Built after _ellipseViewModel is assigned, because BuildSectorThumb reads IsSector
            // to set the starting visibility.
            _sectorBegin = BuildSectorThumb();
            _sectorEnd = BuildSectorThumb();
            _dimensionPanelPresenter.CollapsePanel();
            // The order of this list sets each child's index for GetVisualChild and its drawing
            // order, so the two sector thumbs are drawn last, on top of the others; the dimension
            // panel is a child of the adorner as well.
            _visualChildren = new VisualCollection(this) { _topLeft, _topRight, _bottomLeft, _left, _top, _right, _bottom, _bottomRight, dimensionPanel, _sectorBegin, _sectorEnd };
        }

        private void OnEllipseAngleRestored(object sender, EventArgs e)
        {
            // An angle changed from outside only needs a new render; the arc thumbs are placed
            // again from the view model's arc points.
            InvalidateVisual();
        }

        private void OnEllipseTypeChanged(object sender, EventArgs e)
        {
            // Sector thumbs are shown only while the ellipse is a sector and collapsed otherwise.
            var visibility = _ellipseViewModel.IsSector ? Visibility.Visible : Visibility.Collapsed;
            _sectorBegin.Visibility = visibility;
            _sectorEnd.Visibility = visibility;
        }

        /// <summary>
        /// Returns 0 while _visualChildren is still unassigned.
        /// </summary>
        protected override int VisualChildrenCount => _visualChildren?.Count ?? 0;

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // Rect accepts the two corners in either order, so the border is drawn correctly even
            // if EndPosition lies above or left of StartPosition.
            var adornerRectangle = new Rect(StartPosition, EndPosition);
            dc.DrawRectangle(null, _borderPen, adornerRectangle);
            ArrangeDimensionsPanel(adornerRectangle);
            // Whether the panel shows depends on the left mouse button at render time, so the
            // panel stays up only while something is being dragged.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                _dimensionPanelPresenter.ShowPanel();
            }
            else
            {
                _dimensionPanelPresenter.CollapsePanel();
            }
        }

        /// <summary>
        /// X and Y come from StartPosition, while width and height come from the rectangle built
        /// from both corners.
        /// </summary>
        protected virtual void ArrangeDimensionsPanel(Rect adornerRectangle)
        {
            _dimensionPanelPresenter.ChangeXValue(StartPosition.X);
            _dimensionPanelPresenter.ChangeYValue(StartPosition.Y);
            _dimensionPanelPresenter.ChangeWidthValue(adornerRectangle.Width);
            _dimensionPanelPresenter.ChangeHeightValue(adornerRectangle.Height);
            _dimensionPanelPresenter.ArrangePanel(StartPosition, EndPosition, AdornedElement.RenderSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Both corners are moved back by half a thumb so that a thumb placed at a corner is
            // centered on it; for example, with an 8-pixel thumb and StartPosition (10,20), the
            // top-left thumb spans (6,16) to (14,24). The size of _topLeft is used for every
            // thumb.
            var topLeftPoint = new Point(StartPosition.X - _topLeft.ActualWidth / 2, StartPosition.Y - _topLeft.ActualHeight / 2);
            var bottomRightPoint = new Point(EndPosition.X - _topLeft.ActualWidth / 2, EndPosition.Y - _topLeft.ActualHeight / 2);
            var rect = new Rect(topLeftPoint, bottomRightPoint);
            var corner = new Size(_topLeft.ActualWidth, _topLeft.ActualHeight);
            _topLeft.Arrange(new Rect(rect.TopLeft, corner));
            _topRight.Arrange(new Rect(rect.TopRight, corner));
            _bottomLeft.Arrange(new Rect(rect.BottomLeft, corner));
            _bottomRight.Arrange(new Rect(rect.BottomRight, corner));
            // Edge thumbs sit on the midpoints of the shifted rectangle's sides, so they are
            // centered the same way as the corners.
            _left.Arrange(new Rect(new Point(rect.Left, rect.GetCenter().Y), corner));
            _top.Arrange(new Rect(new Point(rect.GetCenter().X, rect.Top), corner));
            _right.Arrange(new Rect(new Point(rect.Right, rect.GetCenter().Y), corner));
            _bottom.Arrange(new Rect(new Point(rect.GetCenter().X, rect.Bottom), corner));

            // Arc points come from the view model and are relative to StartPosition;
            // CalculateSectorThumbPosition converts them.
            _sectorBegin.Arrange(CalculateSectorThumbPosition(_ellipseViewModel.ArcStartPoint, corner));
            _sectorEnd.Arrange(CalculateSectorThumbPosition(_ellipseViewModel.ArcEndPoint, corner));

            return finalSize;
        }

        /// <summary>
        /// Adds StartPosition to the arc point and subtracts half the thumb size; for example, arc
        /// point (50,0), StartPosition (100,100) and a 7-pixel thumb give a rectangle at
        /// (146.5,96.5).
        /// </summary>
        private Rect CalculateSectorThumbPosition(Point sectorPoint, Size thumbSize)
        {
            var rect = new Rect(
                new Point(
                    sectorPoint.X + StartPosition.X - thumbSize.Width / 2,
                    sectorPoint.Y + StartPosition.Y - thumbSize.Height / 2),
                thumbSize);
            return rect;
        }

        private Thumb BuildAdornerCorner(Cursor customizedCursor, Sides sides)
        {
            var thumb = new Thumb { Cursor = customizedCursor };
            // The lambda captures this thumb's sides, so one handler shape serves all eight resize
            // thumbs.
            DragDeltaEventHandler dragDeltaHandler = (s, e) => OnThumbDrag(new Point(e.HorizontalChange, e.VerticalChange), sides);
            _thumDragDeltaEventHandlers.Add(thumb, dragDeltaHandler);
            thumb.DragDelta += dragDeltaHandler;
            thumb.DragStarted += OnThumbDragStarted;
            thumb.DragCompleted += OnThumbDragCompleted;
            return thumb;
        }

        private void OnThumbDrag(Point moveDelta, Sides sides)
        {
            // A circle keeping width equal to height is resized from the drag-start snapshot; any
            // other shape is resized by the incremental delta against the current bounds.
            var resizeControlData = _ellipseViewModel.IsWidthEqualHeight ?
                ResizeProportionalCircular(moveDelta, sides) :
                _resizeAdornerService.Resize(moveDelta, sides, StartPosition, EndPosition, MinWidth, MinHeight, AdornedElement.RenderSize);

            // A null result means the service produced no resize, so no event is raised.
            if (resizeControlData == null) return;
            // Only announces the proposed bounds; the adorner itself moves when MoveAdornerTo is
            // called.
            Resizing?.Invoke(this, new ResizeEventArgs(resizeControlData.NewStartPosition, resizeControlData.NewEndPosition, resizeControlData.RelativePoint));
        }

        private ResizeControlData ResizeProportionalCircular(Point moveDelta, Sides sides)
        {
            var draggedThumbPosition = GetDraggedThumbPosition();
            // Measures the total movement since drag start: current thumb position plus this delta
            // minus the start position; a thumb that started at (10,10), now sits at (14,10) and
            // has delta (2,0) gives (6,0).
            var correctedMoveDelta = new Point(
                draggedThumbPosition.X + moveDelta.X - _draggedThumbStartPoint.X,
                draggedThumbPosition.Y + moveDelta.Y - _draggedThumbStartPoint.Y);
            // Pairs the total movement with the bounds saved at drag start, not the current ones,
            // so that steps are not added twice.
            return _resizeAdornerService.ResizeProportional(correctedMoveDelta, sides, _dragStartPosition, _dragEndPosition, MinWidth, MinHeight, AdornedElement.RenderSize);
        }

        /// <summary>
        /// Takes the snapshot that ResizeProportionalCircular relies on for the rest of the drag.
        /// </summary>
        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            _dimensionPanelPresenter.ShowPanel();
            _draggedThumb = sender as Thumb;
            _draggedThumbStartPoint = GetDraggedThumbPosition();
            _dragStartPosition = StartPosition;
            _dragEndPosition = EndPosition;
        }

        /// <summary>
        /// Converts the thumb's screen offset from the adorned element into element units by
        /// dividing by the DPI scale and the canvas zoom; a 30-pixel offset at a DPI scale of 1.5
        /// and Scale 2 gives 10.
        /// </summary>
        private Point GetDraggedThumbPosition()
        {
            if (_draggedThumb is null)
            {
                throw new InvalidOperationException();
            }
            var source = PresentationSource.FromVisual(AdornedElement);
            var dpiX = source?.CompositionTarget?.TransformToDevice.M11 ?? DefaultDpi;
            var dpiY = source?.CompositionTarget?.TransformToDevice.M22 ?? DefaultDpi;
            // A zoom of 1 is used when the adorned element is not a DesignCanvas.
            var zoomK = (AdornedElement as Jalmenex.LibraryGraphDisplay.Controls.DesignCanvas)?.Scale ?? 1;
            var cursorPointInScreen = _draggedThumb.PointToScreen(_coordinatesStartPoint);
            var adornedElementPointInScreen = AdornedElement.PointToScreen(_coordinatesStartPoint);
            return new Point(
                (cursorPointInScreen.X - adornedElementPointInScreen.X) / (dpiX * zoomK),
                (cursorPointInScreen.Y - adornedElementPointInScreen.Y) / (dpiY * zoomK));
        }

        /// <summary>
        /// Hides the panel again and signals the end of the resize to listeners.
        /// </summary>
        protected virtual void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            _dimensionPanelPresenter.CollapsePanel();
            Resized?.Invoke(this, EventArgs.Empty);
        }

        private Thumb BuildSectorThumb()
        {
            // The template replaces the default thumb look with a gray 7-by-7 rectangle.
            var style = new Style(typeof(Thumb));
            var template = new ControlTemplate(typeof(Thumb));
            var factory = new FrameworkElementFactory(typeof(Rectangle));
            factory.SetValue(WidthProperty, DefaultThumbSize);
            factory.SetValue(HeightProperty, DefaultThumbSize);
            factory.SetValue(Shape.FillProperty, Brushes.LightGray);
            factory.SetValue(Shape.StrokeProperty, Brushes.DarkGray);
            template.VisualTree = factory;
            style.Setters.Add(new Setter(Control.TemplateProperty, template));

            // Starting visibility follows IsSector; OnEllipseTypeChanged updates it when the type
            // changes.
            var thumb = new Thumb { Cursor = Cursors.Cross, Style = style, Visibility = _ellipseViewModel.IsSector ? Visibility.Visible : Visibility.Collapsed };
            thumb.DragStarted += OnSectorThumbDragStarted;
            thumb.DragDelta += OnSectorThumbDrag;
            thumb.DragCompleted += OnSectorThumbDragCompleted;
            return thumb;
        }

        protected virtual void OnSectorThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            _draggedThumb = sender as Thumb;
            _draggedThumbStartPoint = GetDraggedThumbPosition();
            // Paired with NotifyAngleChangingFinished in OnSectorThumbDragCompleted.
            _ellipseViewModel.NotifyAngleChangingStarted();
        }

        protected (Point correctedPosition, bool isStartSector) CalculateDraggedAngle(double horizontalChange, double verticalChange)
        {
            var draggedThumbPosition = GetDraggedThumbPosition();
            // Adds half the thumb size to turn the thumb's top-left position plus this delta into
            // its center point.
            var correctedPosition = new Point(draggedThumbPosition.X + horizontalChange + DefaultThumbSize / 2, draggedThumbPosition.Y + verticalChange + DefaultThumbSize / 2);

            // The begin and end thumbs are told apart by reference.
            bool isStartSector = _draggedThumb == _sectorBegin;
            return (correctedPosition, isStartSector);
        }

        protected virtual void OnSectorThumbDrag(object sender, DragDeltaEventArgs e)
        {
            (var correctedPosition, var isStartSector) = CalculateDraggedAngle(e.HorizontalChange, e.VerticalChange);

            // The angle is measured from the center point against the ellipse bounds; the dragged
            // thumb decides whether it becomes the start or the end angle.
            var angle = _calculateAngleService.CalculateAngleRelativeToEllipse(correctedPosition, StartPosition, EndPosition);

            if (isStartSector)
            {
                _ellipseViewModel.SetStartAngle(angle);
            }
            else
            {
                _ellipseViewModel.SetEndAngle(angle);
            }

            // Redraws so the arc thumbs and the shape follow the new angle during the drag.
            InvalidateVisual();
        }

        protected virtual void OnSectorThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            _ellipseViewModel.NotifyAngleChangingFinished();
            InvalidateVisual();
        }

        protected bool AreSectorThumbsIntersects()
        {
            // Both bounds are expressed in this adorner's coordinates so they can be compared; the
            // thumbs must be visual descendants of this adorner for TransformToAncestor to work.
            var sectorBeginBounds = _sectorBegin.TransformToAncestor(this).TransformBounds(new Rect(new Point(0, 0), _sectorBegin.RenderSize));
            var sectorEndBounds = _sectorEnd.TransformToAncestor(this).TransformBounds(new Rect(new Point(0, 0), _sectorEnd.RenderSize));
            return sectorBeginBounds.IntersectsWith(sectorEndBounds);
        }

        internal override void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint)
        {
            StartPosition = topLeftPoint;
            EndPosition = bottomRightPoint;
            // The inverse of the adorned element's LayoutTransform is handed to the panel; the
            // panel is not updated if there is no inverse.
            var transform = (AdornedElement as FrameworkElement)?.LayoutTransform.Inverse as Transform;
            if (!(transform is null))
            {
                _dimensionPanelPresenter.ChangeTransformation(transform);
            }
            InvalidateVisual();
        }

        internal override void ClearSubscriptions()
        {
            // Walks all visual children; the dimension panel is not a Thumb and is skipped.
            var enumerator = _visualChildren.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (!(enumerator.Current is Thumb thumb)) continue;
                // Sector thumbs carry the sector handlers, so they are detached here and the
                // resize-handler lookup below is skipped for them.
                if (thumb == _sectorBegin || thumb == _sectorEnd)
                {
                    thumb.DragStarted -= OnSectorThumbDragStarted;
                    thumb.DragDelta -= OnSectorThumbDrag;
                    thumb.DragCompleted -= OnSectorThumbDragCompleted;
                    continue;
                }

                thumb.DragStarted -= OnThumbDragStarted;
                thumb.DragCompleted -= OnThumbDragCompleted;
                // Uses the stored lambda, since a new lambda would not match the delegate that was
                // attached.
                thumb.DragDelta -= _thumDragDeltaEventHandlers[thumb];
            }

            _ellipseViewModel.EllipseTypeChanged -= OnEllipseTypeChanged;
            _ellipseViewModel.EllipseAngleChanged -= OnEllipseAngleRestored;
        }
    }
}
