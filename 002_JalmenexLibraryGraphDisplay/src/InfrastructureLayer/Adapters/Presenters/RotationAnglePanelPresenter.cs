/*
 * Pushes panel state into the view model given to the constructor and keeps no state of its own.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using System;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

public sealed class RotationAnglePanelPresenter
{
    private readonly RotationAnglePanelViewModel _rotationAnglePanelViewModel;

    public RotationAnglePanelPresenter(RotationAnglePanelViewModel rotationAnglePanelViewModel)
    {
        _rotationAnglePanelViewModel = rotationAnglePanelViewModel ?? throw new ArgumentNullException(nameof(rotationAnglePanelViewModel));
    }

    public void ArrangePanel(Point startPosition, Point endPosition, Size canvasSize)
    {
        _rotationAnglePanelViewModel.StartPosition = startPosition;
        _rotationAnglePanelViewModel.EndPosition = endPosition;
        _rotationAnglePanelViewModel.CanvasSize = canvasSize;
        // Flipping the flag changes this property on every call, even when the positions and
        // canvas size are the same as before.
        _rotationAnglePanelViewModel.ShouldArrange = !_rotationAnglePanelViewModel.ShouldArrange;
    }

    public void ChangeRotationAngle(double rotationAngle)
    {
        // Adds one turn to a negative angle, so -90 becomes 270. An angle below -360 stays
        // negative (-400 becomes -40), and an angle of 360 or more is left unchanged.
        _rotationAnglePanelViewModel.RotationAngle = rotationAngle >= 0 ? rotationAngle : rotationAngle + 360;
    }

    public void CollapsePanel()
    {
        _rotationAnglePanelViewModel.IsVisible = false;
    }

    public void ShowPanel()
    {
        _rotationAnglePanelViewModel.IsVisible = true;
    }

    public bool IsPanelVisible()
    {
        return _rotationAnglePanelViewModel.IsVisible;
    }
}
