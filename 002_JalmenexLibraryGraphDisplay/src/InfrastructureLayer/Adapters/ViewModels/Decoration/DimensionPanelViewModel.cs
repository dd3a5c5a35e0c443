/*
 * Holds the bindable state of a panel that shows a shape's X, Y, width and height. It also keeps
 * visibility, an arrange flag, canvas size, start and end points, and a transform. Each numeric
 * setter ignores changes below a small tolerance. When the change is real, it raises both the
 * value and its formatted caption, because captions are computed from the fields. The boolean
 * setters notify only on a change. Size, points and transform notify on every set. The class
 * derives from ObservableRecipient, but the members here only use its property-change
 * notification.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Decoration;

public class DimensionPanelViewModel : ObservableRecipient
{
  /// <summary>
  /// Moves smaller than 0.00001 are treated as no change. This keeps repeated near-equal layout
  /// values from re-raising notifications.
  /// </summary>
  private const double Precision = 0.00001;

  private double         _x;
  private double         _y;
  private double         _width;
  private double         _height;
  private bool           _isVisible;
  private bool           _shouldArrange;
  private Size           _canvasSize;
  private Point          _startPosition;
  private Point          _endPosition;
  private Transform      _transform;

  public double X
  {
    get => _x;
    set
    {
      if (Math.Abs(_x - value) < Precision)
      {
        return;
      }

      _x = value;
      OnPropertyChanged(nameof(X));
      // FormattedXValue depends on _x and is only refreshed through this extra notification.
      OnPropertyChanged(nameof(FormattedXValue));
    }
  }

  /// <summary>
  /// The X and Y captions use fixed letters, while width and height use localized labels. With F0,
  /// an X of 42.5 displays as X: 42.
  /// </summary>
  public string FormattedXValue => $"X: {_x:F0}";

  public double Y
  {
    get => _y;
    set
    {
      if (Math.Abs(_y - value) < Precision)
      {
        return;
      }

      _y = value;
      OnPropertyChanged(nameof(Y));
      OnPropertyChanged(nameof(FormattedYValue));
    }
  }

  public string FormattedYValue => $"Y: {_y:F0}";

  public double Width
  {
    get => _width;
    set
    {
      if (Math.Abs(_width - value) < Precision)
      {
        return;
      }

      _width = value;
      OnPropertyChanged(nameof(Width));
      OnPropertyChanged(nameof(FormattedWidthValue));
    }
  }

  public string FormattedWidthValue => $"{Resources.Width}: {_width:F0}";

  public double Height
  {
    get => _height;
    set
    {
      if (Math.Abs(_height - value) < Precision)
      {
        return;
      }

      _height = value;
      OnPropertyChanged(nameof(Height));
      OnPropertyChanged(nameof(FormattedHeightValue));
    }
  }

  public string FormattedHeightValue => $"{Resources.Height}: {_height:F0}";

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
      // This setter has no equality test, so an identical size still notifies bound views.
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
