/*
 * Holds the observable state of a rotation-angle panel: the angle, visibility, an arrange flag,
 * the canvas size and start and end points. Each setter raises PropertyChanged through the
 * toolkit's OnPropertyChanged. RotationAngle, IsVisible and ShouldArrange stay silent when the
 * value is unchanged, and the angle is compared with a tolerance. CanvasSize, StartPosition and
 * EndPosition notify on every assignment, even when the value is the same.
 */
using System;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

/// <summary>
/// ModelView для панели расположения угла поворота
/// </summary>
public class RotationAnglePanelViewModel:ObservableRecipient
{
    /// <summary>
    /// Tolerance for treating two angles as equal. With 10.0 stored, assigning 10.000004 differs by
    /// 0.000004, so the setter ignores it and raises no notification.
    /// </summary>
    private const double Precision = 0.00001;
    private double _rotationAngle;
    private bool _isVisible;
    private bool _shouldArrange;
    private Size _canvasSize;
    private Point _startPosition;
    private Point _endPosition;

    public double RotationAngle
    {
        get => _rotationAngle;
        set
        {
            // Exact floating-point equality would fire notifications for rounding noise, so
            // differences below Precision count as no change.
            if (Math.Abs(_rotationAngle - value) < Precision) return;
            _rotationAngle = value;
            OnPropertyChanged(nameof(RotationAngle));
        }
    }

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            if (_isVisible == value) return;
            _isVisible = value;
            OnPropertyChanged(nameof(IsVisible));
        }
    }

    public bool ShouldArrange
    {
        get => _shouldArrange;
        set
        {
            if (_shouldArrange == value) return;
            _shouldArrange = value;
            OnPropertyChanged(nameof(ShouldArrange));
        }
    }

    public Size CanvasSize
    {
        get => _canvasSize;
        set
        {
            // No equality check here, so bindings are notified even when the same size is assigned
            // again.
            _canvasSize = value;
            OnPropertyChanged(nameof(CanvasSize));
        }
    }

    public Point StartPosition
    {
        get => _startPosition;
        set
        {
            _startPosition = value;
            OnPropertyChanged(nameof(StartPosition));
        }
    }

    public Point EndPosition
    {
        get => _endPosition;
        set
        {
            _endPosition = value;
            OnPropertyChanged(nameof(EndPosition));
        }
    }
}
