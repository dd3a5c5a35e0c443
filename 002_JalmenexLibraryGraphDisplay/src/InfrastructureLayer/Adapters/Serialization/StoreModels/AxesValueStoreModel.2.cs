/*
 * A property value tagged with discriminator 10 that carries optional X and Y axis settings;
 * either one may be null.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal sealed class AxesValueStoreModel : BasePropertyValueStoreModel
{
    public override int Discriminator => 10;

    public AxisStoreModel? AxisX { get; init; }

    public AxisStoreModel? AxisY { get; init; }
}
