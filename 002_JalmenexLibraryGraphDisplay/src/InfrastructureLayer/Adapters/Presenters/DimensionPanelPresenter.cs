/*
 * Passes position, size, transform and visibility updates for a dimension panel to its view model.
 * Arranging stores the start point, end point and canvas size before signalling through the
 * ShouldArrange flag, so the new geometry is already set when the signal changes.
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
            _dimensionPanelViewModel = dimensionPanelViewModel ?? throw new ArgumentNullException(nameof(dimensionPanelViewModel));
        }

        public void ArrangePanel(Point startPosition, Point endPosition, Size canvasSize)
        {
            _dimensionPanelViewModel.StartPosition = startPosition;
            _dimensionPanelViewModel.EndPosition = endPosition;
            _dimensionPanelViewModel.CanvasSize = canvasSize;
            // Flipping the flag changes its value on every call, whatever it held before. This
            // differs from setting a fixed value, which would not change after the first call.
            _dimensionPanelViewModel.ShouldArrange = !_dimensionPanelViewModel.ShouldArrange;
        }

        public void ChangeXValue(double x) => _dimensionPanelViewModel.X = x;

        public void ChangeYValue(double y) => _dimensionPanelViewModel.Y = y;

        public void ChangeWidthValue(double width) => _dimensionPanelViewModel.Width = width;

        public void ChangeHeightValue(double height) => _dimensionPanelViewModel.Height = height;

        public void ChangeTransformation(Transform transform) => _dimensionPanelViewModel.Transform = transform;

        public void CollapsePanel() => _dimensionPanelViewModel.IsVisible = false;

        public void ShowPanel() => _dimensionPanelViewModel.IsVisible = true;
    }
}
