/*
 * Holds the needle's observable rotation angle, color, size, position and visibility. The toolkit
 * generates the notifying properties, and the needle starts visible while the other values start
 * at their defaults.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;

public partial class SpeedometerNeedleModel : ObservableObject
{
  [ObservableProperty] private double _angle;
  [ObservableProperty] private Color _color;
  [ObservableProperty] private double _height;
  [ObservableProperty] private double _width;
  [ObservableProperty] private double _horizontalPosition;
  [ObservableProperty] private double _verticalPosition;
  [ObservableProperty] private bool _isVisible = true;
}
