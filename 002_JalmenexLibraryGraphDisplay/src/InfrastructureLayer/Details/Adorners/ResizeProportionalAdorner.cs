/*
 * Provides corner-only proportional resizing for a figure on a Canvas. The adorner moves itself
 * and calls ResizeFigure on the control directly during the drag. On drag start it records the
 * dragged thumb's position in canvas units, along with snapshots of the control's size, center and
 * limits. Each drag step then measures the mouse offset from that recorded point, not from the
 * thumb's incremental change. ResizeRotatedAdornerService.ResizeProportional turns that offset
 * into a new center and size. The result is clamped to the canvas before MoveAdornerTo and
 * ResizeFigure receive the same rectangle. Drag completion collapses the dimension panel and
 * raises Resized.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Controls;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Events;
using Point = System.Windows.Point;
using Thumb = System.Windows.Controls.Primitives.Thumb;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners;

internal sealed class ResizeProportionalAdorner : BaseAdorner, IResizableAdorner
{
    /// <summary>
    /// Supplies the figure's position, size, limits and width-to-height ratio, and receives the
    /// final geometry through ResizeFigure.
    /// </summary>
    private readonly IProportionalResizeControl _proportionalResizeControl;
    private readonly Thumb _topLeft;
    private readonly Thumb _topRight;
    private readonly Thumb _bottomLeft;
    private readonly Thumb _bottomRight;
    /// <summary>
    /// This is the adorned element itself. Its Width and Height bound the resized rectangle and the
    /// CanNotResize checks.
    /// </summary>
    private readonly Canvas _canvas;
    /// <summary>
    /// The origin passed to PointToScreen to get the screen positions of the thumb and the canvas.
    /// </summary>
    private readonly Point _coordinatesStartPoint;

    // To store and manage the adorner's visual children.
    private readonly VisualCollection _visualChildren;
    private readonly Pen _borderPen = new(Brushes.LightGray, 1);
    private readonly DimensionPanelPresenter _dimensionPanelPresenter;
    private readonly ResizeRotatedAdornerService _resizeAdornerService;
    private readonly Dictionary<Thumb, DragDeltaEventHandler> _thumbDragDeltaEventHandlers;
    /// <summary>
    /// The dragged thumb's top-left in canvas units, recorded when the drag starts and subtracted
    /// from every later mouse position.
    /// </summary>
    private Point _draggedThumbStartPoint;
    private Thumb _draggedThumb;
    /// <summary>
    /// A neutral factor of 1, used for the DPI scale when there is no presentation source and for
    /// the canvas scale when the element is not a DesignCanvas.
    /// </summary>
    private const double DefaultDpi = 1;
    /// <summary>
    /// A tolerance so that floating-point error at the canvas edges does not count as out of bounds
    /// in CanNotResize.
    /// </summary>
    private const double ResizePrecision = 0.00001;
    /// <summary>
    /// These snapshots are taken once per drag, so each drag step is computed from the same
    /// starting geometry.
    /// </summary>
    private AdornerRectangleData _rectangleAtStart;
    private ProportionalRectangleData _proportionalRectangleAtStart;

    public event EventHandler<ResizeEventArgs> Resizing;

    public event EventHandler Resized;

    public ResizeProportionalAdorner(UIElement adornedElement, IProportionalResizeControl proportionalResizeControl,
        DimensionPanel dimensionPanel, DimensionPanelPresenter dimensionPanelPresenter,
        ResizeRotatedAdornerService resizeAdornerService, Point startPosition, Point endPosition)
        : base(adornedElement)
    {
        _dimensionPanelPresenter = dimensionPanelPresenter ??
                                  throw new ArgumentNullException(nameof(dimensionPanelPresenter));
        _coordinatesStartPoint = new Point(0, 0);
        _resizeAdornerService = resizeAdornerService;
        _proportionalResizeControl = proportionalResizeControl;
        StartPosition = startPosition;
        EndPosition = endPosition;
        // Any adorned element other than a Canvas makes construction fail.
        _canvas = adornedElement as Canvas ??
                   throw new InvalidOperationException(nameof(adornedElement));
        _thumbDragDeltaEventHandlers = new Dictionary<Thumb, DragDeltaEventHandler>();
        _topLeft = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Left | Sides.Top);
        _topRight = BuildAdornerCorner(Cursors.SizeNESW, Sides.Top | Sides.Right);
        _bottomLeft = BuildAdornerCorner(Cursors.SizeNESW, Sides.Left | Sides.Bottom);
        _bottomRight = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Right | Sides.Bottom);
        _dimensionPanelPresenter.CollapsePanel();
        // Only four corner thumbs exist here. The dimension panel is last, so it renders above
        // them.
        _visualChildren = new VisualCollection(this) { _topLeft, _topRight, _bottomLeft, _bottomRight, dimensionPanel };
    }

    protected override int VisualChildrenCount => _visualChildren?.Count ?? 0;

    protected override Visual GetVisualChild(int index)
    {
        return _visualChildren[index];
    }

    protected override void OnRender(DrawingContext dc)
    {
        base.OnRender(dc);
        Rect adornerRectangle = new(StartPosition, EndPosition);
        dc.DrawRectangle(null, _borderPen, adornerRectangle);
        ArrangeDimensionsPanel(adornerRectangle);
        if (Mouse.LeftButton == MouseButtonState.Pressed)
            _dimensionPanelPresenter.ShowPanel();
        else
            _dimensionPanelPresenter.CollapsePanel();
    }
    
    private void ArrangeDimensionsPanel(Rect adornerRectangle)
    {
        _dimensionPanelPresenter.ChangeXValue(StartPosition.X);
        _dimensionPanelPresenter.ChangeYValue(StartPosition.Y);
        _dimensionPanelPresenter.ChangeWidthValue(adornerRectangle.Width);
        _dimensionPanelPresenter.ChangeHeightValue(adornerRectangle.Height);
        _dimensionPanelPresenter.ArrangePanel(StartPosition, EndPosition, AdornedElement.RenderSize);
    }

    private Thumb BuildAdornerCorner(Cursor customizedCursor, Sides sides)
    {
        Thumb cornerThumb = new() { Cursor = customizedCursor };
        _thumbDragDeltaEventHandlers.Add(cornerThumb,
            (_, e) => OnThumbDrag(new Point(e.HorizontalChange, e.VerticalChange), sides));
        cornerThumb.DragDelta += _thumbDragDeltaEventHandlers[cornerThumb];
        cornerThumb.DragStarted += OnThumbDragStarted;
        cornerThumb.DragCompleted += OnThumbDragCompleted;
        return cornerThumb;
    }

    private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
    {
        _dimensionPanelPresenter.ShowPanel();
        _draggedThumb = sender as Thumb;
        _draggedThumbStartPoint = GetDraggedThumbPosition();
        // Rotation is 0, and the center is the figure's top-left plus half its size. For example,
        // X 10, Y 20 and size 100x40 give a center of (60,40).
        _rectangleAtStart = new AdornerRectangleData(_proportionalResizeControl.Width, _proportionalResizeControl.Height, 0,
            new Point(_proportionalResizeControl.CoordinateX + _proportionalResizeControl.Width / 2, 
                _proportionalResizeControl.CoordinateY + _proportionalResizeControl.Height / 2));
        _proportionalRectangleAtStart = new ProportionalRectangleData(_proportionalResizeControl.MaxWidth, _proportionalResizeControl.MaxHeight, _proportionalResizeControl.MinWidth, _proportionalResizeControl.MinHeight, _proportionalResizeControl.WidthToHeightRatio);
    }

    private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
    {
        _dimensionPanelPresenter.CollapsePanel();
        Resized?.Invoke(this, EventArgs.Empty);
    }

    private void OnThumbDrag(Point moveDelta, Sides sides)
    {
        // These helpers clamp results. The first turns negatives into 0. The second shrinks a
        // length so that start plus length does not pass the maximum: a width of 120 starting at
        // 50 on a 150-wide canvas becomes 100.
        double GetPositiveOrZeroValue(double value) => value >= 0.0 ? value : 0;
        double GetValueEqualOrLessThanMax(double value, double addition, double maxValue) =>
            value + addition >= maxValue ? maxValue - addition : value;
        // Stops when the frame already lies outside the canvas beyond the tolerance, or when the
        // snapshot maxima do not exceed the control's current minima.
        if (CanNotResize())
            return;

        // The offset is the mouse position minus the thumb's start point. With the thumb starting
        // at (100,80) and the mouse at (130,95), the service receives (30,15).
        var mousePosition = Mouse.GetPosition(AdornedElement);
        Point resultMousePosition = new(mousePosition.X - _draggedThumbStartPoint.X,
            mousePosition.Y - _draggedThumbStartPoint.Y);
        var adornerRectangleData = _resizeAdornerService.ResizeProportional(resultMousePosition, sides, _rectangleAtStart, AdornedElement.RenderSize, _proportionalRectangleAtStart);
  
        // The service returns a center, so the top-left is the center minus half the size, clamped
        // at 0. Clamping moves the corner without changing the size; the width and height clamps
        // below then keep the far edge on the canvas.
        double adornerRectangleTopLeftX = GetPositiveOrZeroValue(adornerRectangleData.Center.X - adornerRectangleData.Width / 2);
        double adornerRectangleTopLeftY = GetPositiveOrZeroValue(adornerRectangleData.Center.Y - adornerRectangleData.Height / 2);

        double width = GetValueEqualOrLessThanMax(adornerRectangleData.Width, adornerRectangleTopLeftX, _canvas.Width);
        double height = GetValueEqualOrLessThanMax(adornerRectangleData.Height, adornerRectangleTopLeftY, _canvas.Height);
        Point adornerStartPosition = new(adornerRectangleTopLeftX, adornerRectangleTopLeftY);
        Point adornerEndPosition = new(adornerRectangleTopLeftX + width,
            adornerRectangleTopLeftY + height);
        // The adorner frame and the figure receive identical geometry, so they stay aligned during
        // the drag.
        MoveAdornerTo(adornerStartPosition, adornerEndPosition);
        _proportionalResizeControl.ResizeFigure(adornerRectangleTopLeftX, adornerRectangleTopLeftY, width, height);
    }
    
    private bool CanNotResize()
    {
        // The position checks read the current frame, while the limit checks compare the
        // drag-start maxima with the control's live minima.
        return StartPosition.X < -ResizePrecision ||
               StartPosition.Y < -ResizePrecision ||
               EndPosition.X > _canvas.Width + ResizePrecision ||
               EndPosition.Y > _canvas.Height + ResizePrecision ||
               _proportionalRectangleAtStart.MaxHeight <= _proportionalResizeControl.MinHeight ||
               _proportionalRectangleAtStart.MaxWidth <= _proportionalResizeControl.MinWidth;
    }

    private Point GetDraggedThumbPosition()
    {
        // This is only meaningful during a drag; it throws when no dragged thumb has been
        // recorded.
        if (_draggedThumb is null)
            throw new InvalidOperationException();
        var result = PresentationSource.FromVisual(AdornedElement);
        // The M11 and M22 entries of TransformToDevice are the device scale factors, 1.25 at 120
        // DPI for example. Without a presentation source, DefaultDpi is used.
        double dpiX = result?.CompositionTarget?.TransformToDevice.M11 ?? DefaultDpi;
        double dpiY = result?.CompositionTarget?.TransformToDevice.M22 ?? DefaultDpi;
        double scale = (AdornedElement as DesignCanvas)?.Scale ?? DefaultDpi;
        var thumbPosition = _draggedThumb.PointToScreen(_coordinatesStartPoint);
        var containerPosition = AdornedElement.PointToScreen(_coordinatesStartPoint);
        // Converts a screen-pixel offset into canvas units. For example, a 250-pixel offset at
        // 1.25 DPI scale and canvas Scale 2 gives 100. The result is the thumb's top-left, not its
        // center.
        return new Point((thumbPosition.X - containerPosition.X) / (dpiX * scale),
            (thumbPosition.Y - containerPosition.Y) / (dpiY * scale));
    }

    internal override void ClearSubscriptions()
    {
        foreach (var visualChild in _visualChildren)
        {
            // The dimension panel is skipped because only thumbs were given handlers.
            if (visualChild is not Thumb thumb)
                continue;
            thumb.DragStarted -= OnThumbDragStarted;
            thumb.DragCompleted -= OnThumbDragCompleted;
            thumb.DragDelta -= _thumbDragDeltaEventHandlers[thumb];
        }
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Both corners are shifted by half of _topLeft's size so that each corner thumb is
        // centered on the frame's corner. That size is 0 before the first layout pass.
        Point realStartPosition = new Point(StartPosition.X - _topLeft.ActualWidth / 2,
            StartPosition.Y - _topLeft.ActualHeight / 2);
        Point realEndPosition = new Point(EndPosition.X - _topLeft.ActualWidth / 2,
            EndPosition.Y - _topLeft.ActualHeight / 2);
        Rect adornerRectangle = new Rect(realStartPosition, realEndPosition);
        Size allThumbSize = new Size(_topLeft.ActualWidth, _topLeft.ActualHeight);
        _topLeft.Arrange(new Rect(adornerRectangle.TopLeft, allThumbSize));
        _topRight.Arrange(new Rect(adornerRectangle.TopRight, allThumbSize));
        _bottomLeft.Arrange(new Rect(adornerRectangle.BottomLeft, allThumbSize));
        _bottomRight.Arrange(new Rect(adornerRectangle.BottomRight, allThumbSize));
        return finalSize;
    }

    internal override void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint)
    {
        StartPosition = topLeftPoint;
        EndPosition = bottomRightPoint;
        // When the layout transform is invertible, its inverse goes to the dimension panel
        // presenter. A null Inverse leaves the presenter unchanged.
        if (AdornedElement is FrameworkElement containingElement &&
            containingElement.LayoutTransform.Inverse is Transform invertedTransformation)
            _dimensionPanelPresenter.ChangeTransformation(invertedTransformation);
        // OnThumbDrag also calls this method, so every drag step redraws the frame and re-arranges
        // the thumbs.
        InvalidateVisual();
    }
}
