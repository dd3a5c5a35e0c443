/*
 * Abstract root of stored primitives, carrying nothing but a discriminator.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;

public abstract class BasePrimitiveStoreModel : IDiscriminator
{
	public abstract int Discriminator { get; }
}
