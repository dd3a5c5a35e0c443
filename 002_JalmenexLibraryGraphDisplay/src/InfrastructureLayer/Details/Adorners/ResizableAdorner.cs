/*
 * Draws a light-gray frame between StartPosition and EndPosition over an element, with eight
 * thumbs at the corners and edge midpoints and a dimension panel showing X, Y, width and height.
 * Each thumb drag sends its delta and the sides that thumb controls to ResizeAdornerService, along
 * with the current corners, MinWidth, the bound minimum height and the element's render size. A
 * non-null result is raised as Resizing. In this class the frame only moves through MoveAdornerTo,
 * which stores the new corners and invalidates rendering. Drag start shows the panel, and drag
 * completion collapses it and raises Resized.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Events;
using Thumb = System.Windows.Controls.Primitives.Thumb;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners;

internal class ResizableAdorner : BaseAdorner, IResizableAdorner
{
    // To store and manage the adorner's visual children.
    private readonly VisualCollection _visualChildren;
    private readonly Thumb _topLeft;
    private readonly Thumb _topRight;
    private readonly Thumb _bottomLeft;
    private readonly Thumb _bottomRight;
    private readonly Thumb _left;
    private readonly Thumb _right;
    private readonly Thumb _bottom;
    private readonly Thumb _top;
    private readonly DimensionPanelPresenter _dimensionPanelPresenter;
    private readonly ResizeAdornerService _resizeAdornerService;
    private readonly Pen _borderPen = new(Brushes.LightGray, 1);
    /// <summary>
    /// Keeps the exact lambda attached to each thumb's DragDelta, so that ClearSubscriptions can
    /// detach that same delegate instance. A newly built lambda would not match and would stay
    /// attached.
    /// </summary>
    private readonly Dictionary<Thumb, DragDeltaEventHandler> _thumbDragDeltaEventHandlers;
    /// <summary>
    /// Applied as MinWidth. The minimum height comes from the binding on
    /// AdornerMinimumHeightProperty instead.
    /// </summary>
    private const double DefaultMinSize = 20;
    public event EventHandler<ResizeEventArgs> Resizing;

    public event EventHandler Resized;

    public double AdornerMinimumHeight
    {
        get => (double)GetValue(AdornerMinimumHeightProperty);
        set => SetValue(AdornerMinimumHeightProperty, value);
    }

    /// <summary>
    /// The default is 0.0 until the binding set in the constructor supplies the view model's
    /// MinHeight.
    /// </summary>
    public static readonly DependencyProperty AdornerMinimumHeightProperty =
        DependencyProperty.Register("AdornerMinimumHeight", typeof(double), typeof(ResizableAdorner),
            new PropertyMetadata(0.0));

    public ResizableAdorner(UIElement element, DimensionPanel dimensionPanel,
        DimensionPanelPresenter dimensionPanelPresenter, Point startPosition, Point endPosition,
        ResizeAdornerService resizeAdornerService, VisualControlViewModel controlViewModel)
        : base(element)
    {
        _dimensionPanelPresenter = dimensionPanelPresenter ??
                                   throw new ArgumentNullException(nameof(dimensionPanelPresenter));
        _resizeAdornerService = resizeAdornerService;
        // Binds by path to the view model's MinHeight, so the height limit passed to the resize
        // service follows that property.
        Binding bindingMinSize = new("MinHeight") { Source = controlViewModel };
        SetBinding(AdornerMinimumHeightProperty, bindingMinSize);
        MinWidth = DefaultMinSize;
        StartPosition = startPosition;
        EndPosition = endPosition;
        _thumbDragDeltaEventHandlers = new Dictionary<Thumb, DragDeltaEventHandler>();
        // Each thumb carries Sides flags telling the service which edges it moves. Corners combine
        // two flags and edge thumbs carry one.
        _topLeft = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Left | Sides.Top);
        _topRight = BuildAdornerCorner(Cursors.SizeNESW, Sides.Top | Sides.Right);
        _bottomLeft = BuildAdornerCorner(Cursors.SizeNESW, Sides.Left | Sides.Bottom);
        _bottomRight = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Right | Sides.Bottom);
        _left = BuildAdornerCorner(Cursors.SizeWE, Sides.Left);
        _top = BuildAdornerCorner(Cursors.SizeNS, Sides.Top);
        _right = BuildAdornerCorner(Cursors.SizeWE, Sides.Right);
        _bottom = BuildAdornerCorner(Cursors.SizeNS, Sides.Bottom);
        _dimensionPanelPresenter.CollapsePanel();
        // The order here is the index order served by GetVisualChild. The dimension panel is added
        // last, so it renders above the thumbs.
        _visualChildren = new VisualCollection(this) { _topLeft, _topRight, _bottomLeft, _left, _top, _right, _bottom, _bottomRight, dimensionPanel };
    }

    protected override void OnRender(DrawingContext dc)
    {
        base.OnRender(dc);
        // Rect built from two points normalizes them, so width and height stay non-negative even
        // if EndPosition lies above or left of StartPosition.
        Rect adornerRectangle = new(StartPosition, EndPosition);
        dc.DrawRectangle(null, _borderPen, adornerRectangle);
        ArrangeDimensionsPanel(adornerRectangle);
        // Panel visibility is re-decided on every render from the live left-button state, so
        // renders during a drag keep it shown.
        if (Mouse.LeftButton == MouseButtonState.Pressed)
            _dimensionPanelPresenter.ShowPanel();
        else
            _dimensionPanelPresenter.CollapsePanel();
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Both corners are shifted by half a thumb so that each thumb's center sits on the frame.
        // For example, with 10x10 thumbs and StartPosition (50,40), the top-left thumb is arranged
        // at (45,35). All thumbs use _topLeft's size, which is 0 before its first layout pass.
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
        // Edge thumbs sit at the midpoint of their side, taken from the center of the shifted
        // rectangle.
        _left.Arrange(new Rect(new Point(adornerRectangle.Left, ResizeHelper.GetCenter(adornerRectangle).Y),
            allThumbSize));
        _top.Arrange(new Rect(new Point(ResizeHelper.GetCenter(adornerRectangle).X, adornerRectangle.Top),
            allThumbSize));
        _right.Arrange(new Rect(
            new Point(adornerRectangle.Right,
                ResizeHelper.GetCenter(adornerRectangle).Y), allThumbSize));
        _bottom.Arrange(new Rect(new Point(ResizeHelper.GetCenter(adornerRectangle).X,
            adornerRectangle.Bottom), allThumbSize));
        return finalSize;
    }

    private void ArrangeDimensionsPanel(Rect adornerRectangle)
    {
        // X and Y come from StartPosition as stored, while width and height come from the
        // normalized rectangle.
        _dimensionPanelPresenter.ChangeXValue(StartPosition.X);
        _dimensionPanelPresenter.ChangeYValue(StartPosition.Y);
        _dimensionPanelPresenter.ChangeWidthValue(adornerRectangle.Width);
        _dimensionPanelPresenter.ChangeHeightValue(adornerRectangle.Height);
        _dimensionPanelPresenter.ArrangePanel(StartPosition, EndPosition, AdornedElement.RenderSize);
    }

    /// <summary>
    /// Returns 0 while _visualChildren has not been assigned yet.
    /// </summary>
    protected override int VisualChildrenCount => _visualChildren?.Count ?? 0;

    protected override Visual GetVisualChild(int index)
    {
        return _visualChildren[index];
    }

    private void OnThumbDrag(Point moveDelta, Sides sides)
    {
        // A null result means no resize applies, and then no Resizing event is raised.
        var resizingResult = _resizeAdornerService.Resize(moveDelta, sides, StartPosition, EndPosition, MinWidth, AdornerMinimumHeight, AdornedElement.RenderSize);
        if (resizingResult == null)
            return;
        Resizing?.Invoke(this, new ResizeEventArgs(resizingResult.NewStartPosition, resizingResult.NewEndPosition, resizingResult.RelativePoint));
    }

    private Thumb BuildAdornerCorner(Cursor customizedCursor, Sides sides)
    {
        Thumb cornerThumb = new() { Cursor = customizedCursor };
        // The lambda captures this thumb's sides and converts the drag change into a Point delta.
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
    }

    private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
    {
        _dimensionPanelPresenter.CollapsePanel();
        Resized?.Invoke(this, EventArgs.Empty);
    }

    internal override void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint)
    {
        StartPosition = topLeftPoint;
        EndPosition = bottomRightPoint;
        // When the element's layout transform is invertible, the presenter receives its inverse.
        // Otherwise Inverse is null and the presenter keeps its previous transform.
        if (AdornedElement is FrameworkElement containingElement &&
            containingElement.LayoutTransform.Inverse is Transform invertedTransformation)
            _dimensionPanelPresenter.ChangeTransformation(invertedTransformation);
        // InvalidateVisual also invalidates arrange, so the thumbs and the panel are repositioned
        // as well as redrawn.
        InvalidateVisual();
    }

    internal override void ClearSubscriptions()
    {
        foreach (var visualChild in _visualChildren)
        {
            // The dimension panel is also in the collection and is skipped here; only thumbs have
            // handlers to remove.
            if (visualChild is not Thumb thumb)
                continue;
            thumb.DragStarted -= OnThumbDragStarted;
            thumb.DragCompleted -= OnThumbDragCompleted;
            thumb.DragDelta -= _thumbDragDeltaEventHandlers[thumb];
        }
    }
}
