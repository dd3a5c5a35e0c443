/*
 * Pushes column-width panel layout into a ColumnWidthPanelViewModel. ArrangePanel sets the start
 * and end points and the canvas size before pulsing ShouldArrange, and each other method sets one
 * view-model property: a column width, the transform or visibility.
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

        public void ArrangePanel(Point startPosition, Point endPosition, Size canvasSize)
        {
            _dimensionPanelViewModel.StartPosition = startPosition;
            _dimensionPanelViewModel.EndPosition = endPosition;
            _dimensionPanelViewModel.CanvasSize = canvasSize;

            // Writing false before true makes the final assignment a real change even when
            // ShouldArrange was already true, so a listener reacting to the flag becoming true can
            // run on every call. The positions and size are assigned first so they are in place by
            // then.
            _dimensionPanelViewModel.ShouldArrange = false;
            _dimensionPanelViewModel.ShouldArrange = true;
        }

        public void ChangeLeftWidthValue(double width)
        {
            _dimensionPanelViewModel.LeftColumnWidth = width;
        }

        public void ChangeRightWidthValue(double height)
        {
            _dimensionPanelViewModel.RightColumnWidth = height;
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
