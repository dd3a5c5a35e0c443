/*
 * The base for stored actions: each subclass fixes its own discriminator, and the integer Type is
 * set at initialization.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal abstract class BaseActionStoreModel : ISerializationDiscriminator
{
    public abstract int Discriminator { get; }

    public int Type { get; init; }
}
