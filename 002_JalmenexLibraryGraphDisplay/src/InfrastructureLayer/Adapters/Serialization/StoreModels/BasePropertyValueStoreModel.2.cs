/*
 * The base for stored property values; each subclass supplies its own fixed discriminator number.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal abstract class BasePropertyValueStoreModel : ISerializationDiscriminator
{
    public abstract int Discriminator { get; }
}
