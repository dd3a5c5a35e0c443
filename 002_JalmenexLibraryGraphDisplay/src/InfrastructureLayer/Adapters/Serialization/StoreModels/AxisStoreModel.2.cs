/*
 * Plain settings for one axis: font size, a color stored as a long, thickness, two visibility
 * flags and a numeric min–max range. Each property can be set only at initialization.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal sealed class AxisStoreModel
{
    public int FontSize { get; init; }

    public long Color { get; init; }

    public int Thickness { get; init; }

    public bool IsVisible { get; init; }

    public bool AreMinorTicksVisible { get; init; }

    public double MinValue { get; init; }

    public double MaxValue { get; init; }
}
