/*
 * Describes one arc band of the speedometer dial, with stroke, radius, end points and the
 * large-arc flag for drawing. The static arrays group band types so callers can treat all bands,
 * critical ones or warning ones together.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;

public partial class SpeedometerSegmentModel : ObservableObject
{
  [ObservableProperty] private Color _stroke = Colors.White;
  [ObservableProperty] private double _strokeThickness;

  /// <summary>
  /// Changing Radius also raises Size, because Size is computed from it.
  /// </summary>
  [NotifyPropertyChangedFor(nameof(Size))]
  [ObservableProperty] private double _radius;
  /// <summary>
  /// Both axes use Radius, so the arc is circular; a radius of 80 gives an 80 by 80 size.
  /// </summary>
  public Size Size => new(Radius, Radius);

  [ObservableProperty] private Point _startPoint;
  [ObservableProperty] private Point _endPoint;
  [ObservableProperty] private bool _isLargeArc;
  /// <summary>
  /// Unlike the other speedometer models, a segment starts hidden.
  /// </summary>
  [ObservableProperty] private bool _isVisible;
  public SegmentType Type { get; init; }

  /// <summary>
  /// Lists the five bands in order from lowest to highest.
  /// </summary>
  public static readonly SegmentType[] AllSegmentTypes =
  [
    SegmentType.LoLo,
    SegmentType.Low,
    SegmentType.Default,
    SegmentType.High,
    SegmentType.HiHi,
  ];

  /// <summary>
  /// Default belongs to neither the critical group nor the warning group.
  /// </summary>
  public static readonly SegmentType[] CriticalSegmentTypes =
  [
    SegmentType.LoLo,
    SegmentType.HiHi,
  ];

  public static readonly SegmentType[] WarningSegmentTypes =
  [
    SegmentType.Low,
    SegmentType.High,
  ];
}
