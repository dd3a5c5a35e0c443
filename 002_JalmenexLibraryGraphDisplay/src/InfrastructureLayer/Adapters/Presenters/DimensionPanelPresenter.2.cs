/*
 * Passes position, size, transform and visibility values for a dimension panel into its
 * DimensionPanelViewModel, one property per method. ArrangePanel stores the start point, end point
 * and canvas size, then signals the view model to lay the panel out again.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Decoration;
using System;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    public sealed class DimensionPanelPresenter
    {
        private readonly DimensionPanelViewModel _dimensionPanelViewModel;

        public DimensionPanelPresenter(DimensionPanelViewModel dimensionPanelViewModel)
        {
            // A null view model is rejected here, so every method can write to it without checks.
            _dimensionPanelViewModel = dimensionPanelViewModel ?? throw new ArgumentNullException(nameof(dimensionPanelViewModel));
        }

        public void ArrangePanel(Point startPosition, Point endPosition, Size canvasSize)
        {
            _dimensionPanelViewModel.StartPosition = startPosition;
            _dimensionPanelViewModel.EndPosition = endPosition;
            _dimensionPanelViewModel.CanvasSize = canvasSize;
            // Flipping the flag rather than setting it guarantees a change on every call. A
            // listener must therefore react to any change of ShouldArrange, not to a particular
            // value, and the values it needs are assigned just above.
            _dimensionPanelViewModel.ShouldArrange = !_dimensionPanelViewModel.ShouldArrange;
        }

        public void ChangeXValue(double x)
        {
            _dimensionPanelViewModel.X = x;
        }

        public void ChangeYValue(double y)
        {
            _dimensionPanelViewModel.Y = y;
        }

        public void ChangeWidthValue(double width)
        {
            _dimensionPanelViewModel.Width = width;
        }

        public void ChangeHeightValue(double height)
        {
            _dimensionPanelViewModel.Height = height;
        }

        public void ChangeTransformation(Transform transform)
        {
            _dimensionPanelViewModel.Transform = transform;
        }

        public void CollapsePanel()
        {
            _dimensionPanelViewModel.IsVisible = false;
        }

        public void ShowPanel()
        {
            _dimensionPanelViewModel.IsVisible = true;
        }
    }
}
