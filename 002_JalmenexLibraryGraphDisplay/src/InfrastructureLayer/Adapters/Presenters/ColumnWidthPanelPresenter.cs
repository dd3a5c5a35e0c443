/*
 * Forwards layout, column-width, transform and visibility changes for a column-width panel
 * straight to its view model, which holds all the state.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Decoration;
using System;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    internal sealed class ColumnWidthPanelPresenter : ObservableObject
    {
        private readonly ColumnWidthPanelViewModel _dimensionPanelViewModel;

        public ColumnWidthPanelPresenter(ColumnWidthPanelViewModel dimensionPanelViewModel)
        {
            _dimensionPanelViewModel = dimensionPanelViewModel ?? throw new ArgumentNullException(nameof(dimensionPanelViewModel));
        }

        /// <summary>
        /// ShouldArrange is set to false and then to true, so its value changes on every call, even
        /// when it was already true. A listener that reacts to it becoming true therefore sees each
        /// arrange request.
        /// </summary>
        public void ArrangePanel(Point startPosition, Point endPosition, Size canvasSize)
        {
            _dimensionPanelViewModel.StartPosition = startPosition;
            _dimensionPanelViewModel.EndPosition = endPosition;
            _dimensionPanelViewModel.CanvasSize = canvasSize;
            _dimensionPanelViewModel.ShouldArrange = false;
            _dimensionPanelViewModel.ShouldArrange = true;
        }

        public void ChangeLeftWidthValue(double width) => _dimensionPanelViewModel.LeftColumnWidth = width;

        public void ChangeRightWidthValue(double height) => _dimensionPanelViewModel.RightColumnWidth = height;
        public void ChangeTransformation(Transform transform) => _dimensionPanelViewModel.Transform = transform;

        public void CollapsePanel() => _dimensionPanelViewModel.IsVisible = false;

        public void ShowPanel() => _dimensionPanelViewModel.IsVisible = true;
    }
}
