/*
 * Holds one dial tick's observable end points, color, thickness and visibility, plus its angle,
 * value and a flag for major ticks.
 */
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;

public partial class SpeedometerTickModel : ObservableObject
{
  /// <summary>
  /// IsMajor, Angle and Value are plain properties that raise no change notifications.
  /// </summary>
  public bool IsMajor { get; set; }
  [ObservableProperty] private Point _startPoint;
  [ObservableProperty] private Point _endPoint;
  [ObservableProperty] private Color _color;
  [ObservableProperty] private int _thickness;
  [ObservableProperty] public bool _isVisible = true;
  public double Angle { get; set; }
  public double Value { get; set; }
}
