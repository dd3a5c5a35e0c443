/*
 * Draws a resizable frame over a table control. Eight thumbs on its corners and edges resize the
 * whole frame through ResizeAdornerService, and one extra thumb per column separator moves the
 * border between two neighbouring columns. A frame drag records the frame size and column widths
 * when it starts, then rescales the columns from those values on each delta. It raises Resizing
 * per delta and Resized at the end. A separator drag changes only the displayed widths of its two
 * adjacent columns and commits them when it ends. The separator thumbs are rebuilt whenever the
 * table reports a new column count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Events;
using Jalmenex.LibraryGraphDisplay.Properties;
using DragCompletedEventArgs = System.Windows.Controls.Primitives.DragCompletedEventArgs;
using DragDeltaEventArgs = System.Windows.Controls.Primitives.DragDeltaEventArgs;
using DragStartedEventArgs = System.Windows.Controls.Primitives.DragStartedEventArgs;
using DragStartedEventHandler = System.Windows.Controls.Primitives.DragStartedEventHandler;
using Thumb = System.Windows.Controls.Primitives.Thumb;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    internal class TableAdorner : BaseAdorner, IResizableAdorner
    {
        /// <summary>
        /// Bound to the table control's MinHeight in the constructor, so the minimum height passed
        /// to resizing follows the control.
        /// </summary>
        public static readonly DependencyProperty AdornerMinimumHeightProperty =
            DependencyProperty.Register(
                "AdornerMinimumHeight",
                typeof(double),
                typeof(TableAdorner),
                new PropertyMetadata(0.0));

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
        private readonly ColumnWidthPanelPresenter _columnWidthPanelPresenter;
        private readonly ResizeAdornerService _resizeAdornerService;
        private readonly ResizeColumnWidthService _resizeColumnWidthService;
        /// <summary>
        /// Keeps each frame thumb's delta lambda, so ClearSubscriptions can remove the same
        /// delegate instance it added.
        /// </summary>
        private readonly Dictionary<Thumb, DragDeltaEventHandler> _thumbDragDeltaEventHandlers;
        /// <summary>
        /// Separator thumbs in order. Thumb i sits between columns i and i + 1 and is placed at
        /// entry i of GetColumnSeparators.
        /// </summary>
        private readonly List<Thumb> _columnSeparators;
        private readonly ITableControl _tableControl;
        /// <summary>
        /// Column widths captured when a frame drag starts; every delta rescales from these values
        /// rather than from the current widths.
        /// </summary>
        private readonly List<double> _columnWidthOnResizingStart;

        private readonly Pen _borderPen = new(Brushes.LightGray, 1);
        private Size _adornerSizeOnResizingStart;
        /// <summary>
        /// The separator thumb being dragged, or null. While it is set, OnRender leaves the
        /// dimension panel untouched.
        /// </summary>
        private Thumb? _draggedThumb;

        public event EventHandler<ResizeEventArgs>? Resizing;

        public event EventHandler? Resized;

        public double AdornerMinimumHeight
        {
            get => (double)GetValue(AdornerMinimumHeightProperty);
            set => SetValue(AdornerMinimumHeightProperty, value);
        }

        public TableAdorner(UIElement element,
            DimensionPanel dimensionPanel,
            DimensionPanelPresenter dimensionPanelPresenter,
            ColumnWidthPanel columnWidthPanel,
            ColumnWidthPanelPresenter columnWidthPanelPresenter,
            Point startPosition,
            Point endPosition,
            ResizeAdornerService resizeAdornerService,
            ITableControl controlViewModel,
            ResizeColumnWidthService resizeColumnWidthService)
            : base(element)
        {
            _dimensionPanelPresenter = dimensionPanelPresenter ?? throw new ArgumentNullException(nameof(dimensionPanelPresenter));
            _columnWidthPanelPresenter = columnWidthPanelPresenter ?? throw new ArgumentNullException(nameof(columnWidthPanelPresenter));
            _resizeAdornerService = resizeAdornerService;

            Binding minimumHeightBinding = new Binding("MinHeight")
            {
                Source = controlViewModel
            };

            SetBinding(AdornerMinimumHeightProperty, minimumHeightBinding);

            // Copied once, unlike the bound minimum height, so later changes to the control's
            // MinWidth are not seen here.
            MinWidth = controlViewModel.MinWidth;

            StartPosition = startPosition;
            EndPosition = endPosition;

            _thumbDragDeltaEventHandlers = new Dictionary<Thumb, DragDeltaEventHandler>();

            _topLeft = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Left | Sides.Top);
            _topRight = BuildAdornerCorner(Cursors.SizeNESW, Sides.Top | Sides.Right);
            _bottomLeft = BuildAdornerCorner(Cursors.SizeNESW, Sides.Left | Sides.Bottom);
            _bottomRight = BuildAdornerCorner(Cursors.SizeNWSE, Sides.Right | Sides.Bottom);

            _left = BuildAdornerCorner(Cursors.SizeWE, Sides.Left);
            _top = BuildAdornerCorner(Cursors.SizeNS, Sides.Top);
            _right = BuildAdornerCorner(Cursors.SizeWE, Sides.Right);
            _bottom = BuildAdornerCorner(Cursors.SizeNS, Sides.Bottom);

            // Both panels start hidden and are shown only during drags, or during render while the
            // left button is down.
            _dimensionPanelPresenter.CollapsePanel();
            _columnWidthPanelPresenter.CollapsePanel();

            // This order is the visual child order that GetVisualChild indexes; separator thumbs
            // are appended after the two panels.
            _visualChildren = new VisualCollection(this)
            {
                _topLeft,
                _topRight,
                _bottomLeft,
                _left,
                _top,
                _right,
                _bottom,
                _bottomRight,
                dimensionPanel,
                columnWidthPanel
            };
            _columnWidthOnResizingStart = new List<double>();

            _columnSeparators = new List<Thumb>();

            _tableControl = controlViewModel;
            _resizeColumnWidthService = resizeColumnWidthService;

            _tableControl.ColumnsCountChanged += OnTableColumnsCountChanged;
            _tableControl.ColumnWidthChanged += OnTableControlColumnWidthChanged;

            // Builds the initial separator thumbs. The handler uses _visualChildren and
            // _columnSeparators, so this call must stay after both are created.
            OnTableColumnsCountChanged(_tableControl, EventArgs.Empty);
        }

        private void OnTableControlColumnWidthChanged(object? sender, EventArgs e)
        {
            InvalidateVisual();
            InvalidateArrange();
        }

        private void OnTableColumnsCountChanged(object? sender, EventArgs e)
        {
            // Old separators are detached and removed from the visual tree before new ones are
            // made, so repeated count changes leave no stale handlers or children.
            foreach (var thumb in _columnSeparators)
            {
                thumb.DragStarted -= OnColumnWidthThumbDragStarted;
                thumb.DragDelta -= OnColumnWidthThumbDrag;
                thumb.DragCompleted -= OnColumnThumbDragCompleted;

                _visualChildren.Remove(thumb);

            }

            _columnSeparators.Clear();

            // Only the number of positions is used here; the thumbs are placed later in
            // ArrangeOverride.
            var positions = _tableControl.GetColumnSeparators();

            foreach (var position in positions)
            {
                // Each thumb gets its own cursor loaded from resource bytes, and the stream is
                // disposed at the end of each pass.
                using var columnBoardStream = new MemoryStream(Properties.Resources.vsplit);

                var thumb = new Thumb()
                {
                    Cursor = new Cursor(columnBoardStream)
                };

                thumb.DragStarted += OnColumnWidthThumbDragStarted;
                thumb.DragDelta += OnColumnWidthThumbDrag;
                thumb.DragCompleted += OnColumnThumbDragCompleted;

                _columnSeparators.Add(thumb);

                _visualChildren.Add(thumb);
            }

            InvalidateVisual();
            InvalidateArrange();
        }

        private void OnColumnWidthThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            _draggedThumb = sender as Thumb;

            _columnWidthPanelPresenter.ShowPanel();

            ArrangeColumnWidthPanel();
        }

        private void OnColumnWidthThumbDrag(object sender, DragDeltaEventArgs e)
        {
            if (sender is not Thumb thumb)
                throw new InvalidOperationException();

            // The separator at index i trades width only between columns i and i + 1.
            var thumbIndex = _columnSeparators.IndexOf(thumb);

            var thumbDelta = e.HorizontalChange;

            var columnWidth = _tableControl.GetColumnWidth(thumbIndex);
            var nextColumnWidth = _tableControl.GetColumnWidth(thumbIndex + 1);

            // The pair's combined width is truncated to an integer and held fixed, so clamping one
            // column hands the remainder to the other.
            var totalWidth = (int)(columnWidth + nextColumnWidth);

            columnWidth += thumbDelta;
            nextColumnWidth -= thumbDelta;

            if (columnWidth < _tableControl.MinColumnWidth)
            {
                columnWidth = _tableControl.MinColumnWidth;
                nextColumnWidth = totalWidth - columnWidth;
            }

            // Example: widths 100 and 50, a minimum of 30 and a delta of +40 give 140 and 10. This
            // check then sets the right column to 30 and the left to 150 − 30 = 120.
            if (nextColumnWidth < _tableControl.MinColumnWidth)
            {
                nextColumnWidth = _tableControl.MinColumnWidth;
                columnWidth = totalWidth - nextColumnWidth;
            }

            // Only the displayed widths change during the drag; they are committed in
            // OnColumnThumbDragCompleted.
            _tableControl.ChangeDisplayingColumnWidth(thumbIndex, columnWidth);
            _tableControl.ChangeDisplayingColumnWidth(thumbIndex + 1, nextColumnWidth);

            InvalidateVisual();
            InvalidateArrange();

            ArrangeColumnWidthPanel();
        }

        private void OnColumnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (sender is not Thumb thumb)
                throw new InvalidOperationException();
            var thumbIndex = _columnSeparators.IndexOf(thumb);

            // Commits this separator's changes, then hides the panel and clears the dragged thumb,
            // so rendering drives the dimension panel again.
            _tableControl.CommitColumnsWidthChanges(thumbIndex);

            _columnWidthPanelPresenter.CollapsePanel();
            _draggedThumb = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // The frame spans StartPosition to EndPosition, and separator positions are offsets
            // from its left edge.
            var rect = new Rect(StartPosition, EndPosition);

            dc.DrawRectangle(null, _borderPen, rect);

            var positions = _tableControl.GetColumnSeparators();

            foreach (var position in positions)
            {
                dc.DrawLine(_borderPen,
                    new Point(rect.X + position, rect.Y),
                    new Point(rect.X + position, rect.Y + rect.Height));
            }

            // While a separator is being dragged, the dimension panel is not arranged or toggled,
            // so only the column-width panel changes.
            if (_draggedThumb != null)
            {
                return;
            }

            ArrangeDimensionsPanel(rect);

            // Outside a column drag, the dimension panel is visible only while the left mouse
            // button is held at render time.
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
            // Each thumb is shifted by half the top-left thumb's actual size so that its centre
            // lands on the frame point; every thumb is arranged with that thumb's full size.
            var topLeftPos = new Point(StartPosition.X - _topLeft.ActualWidth / 2, StartPosition.Y - _topLeft.ActualHeight / 2);
            var bottomRightPos = new Point(EndPosition.X - _topLeft.ActualWidth / 2, EndPosition.Y - _topLeft.ActualHeight / 2);

            var adornerRect = new Rect(topLeftPos, bottomRightPos);
            var adornerHalfSize = new Size(_topLeft.ActualWidth, _topLeft.ActualHeight);

            _topLeft.Arrange(new Rect(adornerRect.TopLeft, adornerHalfSize));
            _topRight.Arrange(new Rect(adornerRect.TopRight, adornerHalfSize));
            _bottomLeft.Arrange(new Rect(adornerRect.BottomLeft, adornerHalfSize));
            _bottomRight.Arrange(new Rect(adornerRect.BottomRight, adornerHalfSize));
            _left.Arrange(new Rect(new Point(adornerRect.Left, ResizeHelper.GetCenter(adornerRect).Y), adornerHalfSize));
            _top.Arrange(new Rect(new Point(ResizeHelper.GetCenter(adornerRect).X, adornerRect.Top), adornerHalfSize));
            _right.Arrange(new Rect(new Point(adornerRect.Right, ResizeHelper.GetCenter(adornerRect).Y), adornerHalfSize));
            _bottom.Arrange(new Rect(new Point(ResizeHelper.GetCenter(adornerRect).X, adornerRect.Bottom), adornerHalfSize));

            var positions = _tableControl.GetColumnSeparators().ToArray();

            // Indexes positions by thumb index, so GetColumnSeparators must return at least as
            // many entries as there are separator thumbs, which are rebuilt only on
            // ColumnsCountChanged.
            for (int i = 0; i < _columnSeparators.Count; i++)
            {
                _columnSeparators[i].Arrange(new Rect(new Point(adornerRect.Left + positions[i], ResizeHelper.GetCenter(adornerRect).Y), adornerHalfSize));
            }

            return finalSize;
        }

        /// <summary>
        /// Passes the frame's position and size to the dimension panel, then places the panel
        /// relative to the adorned element's render size.
        /// </summary>
        private void ArrangeDimensionsPanel(Rect adornerRectangle)
        {
            _dimensionPanelPresenter.ChangeXValue(StartPosition.X);
            _dimensionPanelPresenter.ChangeYValue(StartPosition.Y);
            _dimensionPanelPresenter.ChangeWidthValue(adornerRectangle.Width);
            _dimensionPanelPresenter.ChangeHeightValue(adornerRectangle.Height);

            _dimensionPanelPresenter.ArrangePanel(StartPosition, EndPosition, AdornedElement.RenderSize);
        }

        /// <summary>
        /// Shows the widths on both sides of the dragged separator and anchors the panel on that
        /// thumb at the frame's vertical middle. Example: a start X of 10, a separator at 40 and a
        /// thumb width of 8 give an anchor X from 46 to 54.
        /// </summary>
        private void ArrangeColumnWidthPanel()
        {
            if (_draggedThumb is null)
            {
                return;
            }

            var thumbIndex = _columnSeparators.IndexOf(_draggedThumb);

            var columnWidth = _tableControl.GetColumnWidth(thumbIndex);
            var nextColumnWidth = _tableControl.GetColumnWidth(thumbIndex + 1);

            var thumbPosition = _tableControl.GetColumnSeparators().ToArray()[thumbIndex];

            _columnWidthPanelPresenter.ChangeLeftWidthValue(columnWidth);
            _columnWidthPanelPresenter.ChangeRightWidthValue(nextColumnWidth);

            var topLeftPos = new Point(
                StartPosition.X + thumbPosition - _draggedThumb.ActualWidth / 2,
                (StartPosition.Y + EndPosition.Y) / 2 - _draggedThumb.ActualHeight / 2);

            var bottomRightPos = new Point(
                StartPosition.X + thumbPosition + _draggedThumb.ActualWidth / 2,
                (StartPosition.Y + EndPosition.Y) / 2 + _draggedThumb.ActualHeight / 2);

            _columnWidthPanelPresenter.ArrangePanel(topLeftPos, bottomRightPos, AdornedElement.RenderSize);
        }

        /// <summary>
        /// Reports 0 until _visualChildren has been assigned.
        /// </summary>
        protected override int VisualChildrenCount => _visualChildren?.Count ?? 0;

        protected override Visual GetVisualChild(int index) => _visualChildren[index];

        /// <summary>
        /// Creates a frame thumb that forwards each delta to OnThumbDrag together with the sides it
        /// moves. The delegate is stored so ClearSubscriptions can remove it.
        /// </summary>
        private Thumb BuildAdornerCorner(Cursor customizedCursor, Sides sides)
        {
            Thumb cornerThumb = new Thumb
            {
                Cursor = customizedCursor
            };

            _thumbDragDeltaEventHandlers.Add(cornerThumb, (s, e) => OnThumbDrag(new Point(e.HorizontalChange, e.VerticalChange),
                sides));

            cornerThumb.DragDelta += _thumbDragDeltaEventHandlers[cornerThumb];

            cornerThumb.DragStarted += OnThumbDragStarted;
            cornerThumb.DragCompleted += OnThumbDragCompleted;

            return cornerThumb;
        }

        /// <summary>
        /// Asks ResizeAdornerService for new corners within the minimum sizes, and a null result
        /// drops the delta. Resizing is raised with the new corners, and column widths are
        /// recomputed only when the width differs from the width at drag start.
        /// </summary>
        private void OnThumbDrag(Point moveDelta, Sides sides)
        {
            var resizeControlData = _resizeAdornerService.Resize(
                moveDelta,
                sides,
                StartPosition,
                EndPosition,
                MinWidth,
                AdornerMinimumHeight,
                AdornedElement.RenderSize);

            if (resizeControlData is null)
                return;

            Resizing?.Invoke(this,
                new ResizeEventArgs(
                    resizeControlData.NewStartPosition,
                    resizeControlData.NewEndPosition,
                    resizeControlData.RelativePoint));

            var width = resizeControlData.NewEndPosition.X - resizeControlData.NewStartPosition.X;

            // Within 0.001 of the start width, as in a vertical-only resize, the columns keep
            // their widths.
            if (Math.Abs(width - _adornerSizeOnResizingStart.Width) < 0.001)
                return;

            // Widths are derived from the start-of-drag widths and frame width, never from the
            // previous delta's result.
            var newColumnWidths = _resizeColumnWidthService.CalculateByControlWidthChange(
                _columnWidthOnResizingStart,
                _adornerSizeOnResizingStart.Width,
                width,
                _tableControl.MinColumnWidth).ToList();

            // Result entry i is applied to column i.
            for (var i = 0; i < newColumnWidths.Count; i++)
            {
                _tableControl.ChangeDisplayingColumnWidth(i, newColumnWidths[i]);
            }

            InvalidateVisual();
            InvalidateArrange();
        }

        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            _adornerSizeOnResizingStart = new Size(EndPosition.X - StartPosition.X, EndPosition.Y - StartPosition.Y);

            // Runs to Count inclusive because n separators bound n + 1 columns. Example: 2
            // separators record the widths of columns 0, 1 and 2.
            for (int i = 0; i <= _columnSeparators.Count; i++)
            {
                _columnWidthOnResizingStart.Add(_tableControl.GetColumnWidth(i));
            }

            _dimensionPanelPresenter.ShowPanel();
        }

        private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            _dimensionPanelPresenter.CollapsePanel();
            Resized?.Invoke(this, EventArgs.Empty);

            _columnWidthOnResizingStart.Clear();
            // Reset so the next frame drag works from values captured fresh in OnThumbDragStarted.
            _adornerSizeOnResizingStart = new(0, 0);
        }

        /// <summary>
        /// Moves the frame to new corners. When the element's layout transform has an inverse, that
        /// inverse is passed to the dimension panel.
        /// </summary>
        internal override void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint)
        {
            StartPosition = topLeftPoint;
            EndPosition = bottomRightPoint;

            if (AdornedElement is FrameworkElement element
                && element.LayoutTransform.Inverse is Transform transform)
            {
                _dimensionPanelPresenter.ChangeTransformation(transform);
            }

            InvalidateVisual();
        }

        /// <summary>
        /// Detaches from the table control and from every thumb. Frame thumbs and separators both
        /// live in _visualChildren, so they are told apart by membership in _columnSeparators and
        /// unhooked from their own handlers.
        /// </summary>
        internal override void ClearSubscriptions()
        {
            _tableControl.ColumnsCountChanged -= OnTableColumnsCountChanged;
            _tableControl.ColumnWidthChanged -= OnTableControlColumnWidthChanged;

            foreach (UIElement child in _visualChildren)
            {
                if (child is Thumb thumb
                    && !_columnSeparators.Contains(thumb))
                {
                    thumb.DragStarted -= OnThumbDragStarted;
                    thumb.DragCompleted -= OnThumbDragCompleted;
                    thumb.DragDelta -= _thumbDragDeltaEventHandlers[thumb];
                }
            }

            foreach (var columnSeparator in _columnSeparators)
            {
                columnSeparator.DragStarted -= OnColumnWidthThumbDragStarted;
                columnSeparator.DragDelta -= OnColumnWidthThumbDrag;
                columnSeparator.DragCompleted -= OnColumnThumbDragCompleted;
            }
        }
    }
}
