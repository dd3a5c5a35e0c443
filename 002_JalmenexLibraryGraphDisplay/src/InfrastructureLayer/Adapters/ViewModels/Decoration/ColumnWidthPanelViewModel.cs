/*
 * Holds the bindable state of an overlay that shows the left and right column widths on a canvas.
 * It keeps the numeric widths with ready-made captions, along with visibility, an arrange flag,
 * canvas size, start and end points, and a transform. Width and flag setters raise notifications
 * only on a real change. Each width setter also notifies its caption, because the caption is
 * computed and would otherwise show stale text. Canvas size, points and transform notify on every
 * assignment, even when the value is unchanged.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Decoration;

internal sealed class ColumnWidthPanelViewModel : ObservableObject
{
  /// <summary>
  /// Width changes smaller than this are ignored. For example, setting 120.000004 over 120 raises
  /// no notification.
  /// </summary>
  private const double Precision = 0.00001;

  private double         _leftColumnWidth;
  private double         _rightColumnWidth;
  private bool           _isVisible;
  private bool           _shouldArrange;
  private Size           _canvasSize;
  private Point          _startPosition;
  private Point          _endPosition;
  private Transform      _transform;

  public double LeftColumnWidth
  {
    get => _leftColumnWidth;
    set
    {
      if (Math.Abs(_leftColumnWidth - value) < Precision)
      {
        return;
      }

      _leftColumnWidth = value;
      OnPropertyChanged(nameof(LeftColumnWidth));
      // The caption has no field of its own, so it has to be announced here for bound text to
      // refresh.
      OnPropertyChanged(nameof(FormattedLeftColumnWidth));
    }
  }

  /// <summary>
  /// F0 rounds to a whole number, so a width of 120.6 is shown as 121 after the localized label.
  /// </summary>
  public string FormattedLeftColumnWidth => $"{Resources.LeftColumnWidth}: {_leftColumnWidth:F0}";

  public double RightColumnWidth
  {
    get => _rightColumnWidth;
    set
    {
      if (Math.Abs(_rightColumnWidth - value) < Precision)
      {
        return;
      }

      _rightColumnWidth = value;
      OnPropertyChanged(nameof(RightColumnWidth));
      OnPropertyChanged(nameof(FormattedRightColumnWidth));
    }
  }

  public string FormattedRightColumnWidth => $"{Resources.RightColumnWidth}: {_rightColumnWidth:F0}";

  public bool IsVisible
  {
    get => _isVisible;
    set
    {
      if (_isVisible == value)
      {
        return;
      }

      _isVisible = value;
      OnPropertyChanged(nameof(IsVisible));
    }
  }

  public bool ShouldArrange
  {
    get => _shouldArrange;
    set
    {
      if (_shouldArrange == value)
      {
        return;
      }

      _shouldArrange = value;
      OnPropertyChanged(nameof(ShouldArrange));
    }
  }

  public Size CanvasSize
  {
    get => _canvasSize;
    set
    {
      // There is no equality check here, so every assignment raises CanvasSize even if the size is
      // the same.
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

  public Transform Transform
  {
    get => _transform;
    set
    {
      _transform = value;
      OnPropertyChanged(nameof(Transform));
    }
  }
}
