/*
 * Holds the color, thickness and relative position of one chart trend. All three are set in the
 * constructor and are get-only, so no change notifications are ever raised for them.
 */
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

internal sealed class ChartTrendViewModel : ObservableRecipient
{
    public ChartTrendViewModel(Color color, int thickness, double position)
    {
        Color = color;
        Thickness = thickness;
        RelativePosition = position;
    }

    public Color Color { get; }
    public int Thickness { get; }
    public double RelativePosition { get; }
}
