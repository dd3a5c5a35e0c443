/*
 * The base for stored resources; each subclass supplies its own fixed discriminator number.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal abstract class BaseResourceStoreModel : ISerializationDiscriminator
{
    public abstract int Discriminator { get; }
}
