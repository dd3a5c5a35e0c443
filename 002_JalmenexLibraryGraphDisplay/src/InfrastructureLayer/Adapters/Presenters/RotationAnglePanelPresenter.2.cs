/*
 * Writes panel geometry, rotation angle and visibility into the view model given at construction.
 * That view model must not be null, and it holds all the state.
 */
using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

public sealed class RotationAnglePanelPresenter
{
    private readonly RotationAnglePanelViewModel _rotationAnglePanelViewModel;

    public RotationAnglePanelPresenter
    (
        RotationAnglePanelViewModel rotationAnglePanelViewModel
    )
    {
        _rotationAnglePanelViewModel = rotationAnglePanelViewModel 
            ?? throw new ArgumentNullException(nameof(rotationAnglePanelViewModel));
    }

    public void ArrangePanel(Point startPosition, Point endPosition, Size canvasSize)
    {
        _rotationAnglePanelViewModel.StartPosition = startPosition;
        _rotationAnglePanelViewModel.EndPosition = endPosition;
        _rotationAnglePanelViewModel.CanvasSize = canvasSize;
        // Flipping ShouldArrange instead of setting it to true gives the property a different
        // value on every call, even when the points and size repeat.
        _rotationAnglePanelViewModel.ShouldArrange = !_rotationAnglePanelViewModel.ShouldArrange;
    }

    /// <summary>
    /// Adds 360 at most once: -90 becomes 270 and 0 stays 0. An input of -450 becomes -90, and
    /// values of 360 or more pass through unchanged.
    /// </summary>
    public void ChangeRotationAngle(double rotationAngle) 
        => _rotationAnglePanelViewModel.RotationAngle 
            = rotationAngle >= 0 
                ? rotationAngle 
                : rotationAngle + 360;

    public void CollapsePanel() => _rotationAnglePanelViewModel.IsVisible = false;

    public void ShowPanel() => _rotationAnglePanelViewModel.IsVisible = true;

    public bool IsPanelVisible() => _rotationAnglePanelViewModel.IsVisible;
}
