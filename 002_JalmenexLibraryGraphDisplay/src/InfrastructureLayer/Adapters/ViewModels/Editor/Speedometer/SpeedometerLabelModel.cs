/*
 * Holds one speedometer label's observable text, position, color, font size and visibility; the
 * label is visible by default.
 */
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;

public partial class SpeedometerLabelModel : ObservableObject
{
  [ObservableProperty] private string _text = string.Empty;
  [ObservableProperty] private Point _point;
  [ObservableProperty] private Color _color;
  [ObservableProperty] private int _fontSize;
  [ObservableProperty] private bool _isVisible = true;
  /// <summary>
  /// Angle is a plain property, so later changes raise no notification for bindings.
  /// </summary>
  public double Angle { get; set; }
}
