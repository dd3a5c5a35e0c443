/*
 * Places one 7x7 thumb for each point in the view model's LinePoints, offset by StartPosition and
 * centered on its point. Dragging a thumb raises MovePoint with the thumb's index and drag change.
 * The view model is notified when a drag starts and finishes, but the adorner never moves a point
 * itself. When the view model changes the number of points, all thumbs are rebuilt; when
 * coordinates change, they are only re-arranged. ClearSubscriptions undoes every subscription the
 * constructor made and removes the thumbs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    /// <summary>
    ///     The adorner which defines visual properties of line(two adorner ends and middle points if exist)
    /// </summary>
    internal class LineAdorner : BaseAdorner, IPointCollectionAdorner
    {
        /// <summary>
        /// A thumb's index here equals its point's index in LinePoints; the drag handlers rely on
        /// IndexOf to map a thumb back to its point.
        /// </summary>
        private readonly List<Thumb> _pointsThumbs;

        private readonly VisualCollection _visualChildren;

        private readonly LineViewModel _viewModel;

        /// <summary>
        /// Read on each access, so it always reflects the collection the view model currently
        /// exposes.
        /// </summary>
        private PointCollection RelativePoints => _viewModel.LinePoints;

        //A size of adorner ends and middle points
        private readonly Size _thumbSize = new Size(7, 7);

        public event EventHandler<MovePointArguments> MovePoint;

        public LineAdorner(UIElement adornedElement, LineViewModel viewModel, Point startPosition)
            : base(adornedElement)
        {
            StartPosition = startPosition;
            _viewModel = viewModel;
            _viewModel.PointCountChanged += OnPointsCountChanged;
            _viewModel.PointPositionRestored += OnPointPositionRestored;
            // The constructor subscribes to the view model, so ClearSubscriptions is needed to
            // release those handlers.
            _viewModel.SubscribeOnPointCoordinatesChanged(OnPointCoordinatesChanged);
            _visualChildren = new VisualCollection(this);
            _pointsThumbs = new List<Thumb>();
            GenerateThumbs();
        }

        private void OnPointPositionRestored(object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        private void OnPointsCountChanged(object sender, EventArgs e)
        {
            // Thumbs are rebuilt and then arranged at once, so new thumbs get positions without
            // waiting for a layout pass.
            ClearThumbs();
            GenerateThumbs();
            ChangeCoordinates();
        }

        private void ClearThumbs()
        {
            foreach (var thumb in _pointsThumbs)
            {
                thumb.DragStarted -= OnThumbDragStarted;
                thumb.DragDelta -= OnThumbDrag;
                thumb.DragCompleted -= OnThumbDragCompleted;
            }

            _pointsThumbs.Clear();
            // The visual collection holds only thumbs, so clearing it removes exactly the thumbs
            // unhooked above.
            _visualChildren.Clear();
        }

        private void GenerateThumbs()
        {
            //Generates adorner thumbs due to count of begining and end lines points
            //this thumb allow to edit counts of relative points
            foreach (var _ in RelativePoints)
            {
                var pointThumb = new Thumb()
                {
                    Cursor = Cursors.ScrollAll
                };
                pointThumb.DragStarted += OnThumbDragStarted;
                pointThumb.DragDelta += OnThumbDrag;
                pointThumb.DragCompleted += OnThumbDragCompleted;
                _pointsThumbs.Add(pointThumb);
                _visualChildren.Add(pointThumb);
            }
        }

        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            var draggableThumb = sender as Thumb;
            // IndexOf returns -1 for a thumb not in the list.
            _viewModel.NotifyPointPositionChangingStarted(_pointsThumbs.IndexOf(draggableThumb));
        }

        private void OnThumbDrag(object sender, DragDeltaEventArgs e)
        {
            var draggableThumb = sender as Thumb;
            // Only the index and raw drag change are forwarded; no position changes here, and
            // thumbs move once the coordinates-changed event arrives.
            MovePoint?.Invoke(this,
                new MovePointArguments(_pointsThumbs.IndexOf(draggableThumb), new Point(e.HorizontalChange, e.VerticalChange)));
        }

        private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            _viewModel.NotifyPointPositionChangingFinished();
        }

        private void OnPointCoordinatesChanged(object sender, EventArgs e)
        {
            ChangeCoordinates();
        }

        //Updates position for all thumbs
        private void MoveAdornerToPoint(Point topLeftPoint)
        {
            StartPosition = topLeftPoint;
            InvalidateVisual();
        }

        //Updates position for adorner and update view
        protected override Size ArrangeOverride(Size finalSize)
        {
            ChangeCoordinates();
            return finalSize;
        }

        //Rerender adorned element
        private void ChangeCoordinates()
        {
            // Half the height is subtracted on both axes because the thumb is square. Example:
            // point (20,30) with StartPosition (100,200) places the thumb at (116.5,226.5),
            // centered on (120,230).
            var centrePoint = _thumbSize.Height / 2;
            for (var i = 0; i < _pointsThumbs.Count; i++)
            {
                var x = RelativePoints[i].X + StartPosition.X - centrePoint;
                var y = RelativePoints[i].Y + StartPosition.Y - centrePoint;
                var thumbTopLeftPoint = new Point(x, y);
                _pointsThumbs[i].Arrange(new Rect(thumbTopLeftPoint, _thumbSize));
            }

            InvalidateVisual();
        }

        protected override int VisualChildrenCount =>
            _visualChildren?.Count ?? 0;

        protected override Visual GetVisualChild(int index) =>
            _visualChildren[index];

        public void SynchronizePositionWithControl()
        {
            // The new offset comes from the view model's CoordinateX and CoordinateY.
            MoveAdornerToPoint(new Point(_viewModel.CoordinateX, _viewModel.CoordinateY));
        }

        internal override void ClearSubscriptions()
        {
            _viewModel.PointCountChanged -= OnPointsCountChanged;
            _viewModel.PointPositionRestored -= OnPointPositionRestored;
            _viewModel.UnsubscribeOnPointCoordinatesChanged(OnPointCoordinatesChanged);
            ClearThumbs();
        }

        internal override void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint)
        {
            // Only the top-left corner matters; the line's extent comes from its points.
            MoveAdornerToPoint(topLeftPoint);
        }
    }
}
