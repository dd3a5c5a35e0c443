/*
 * Abstract base for transition condition store models, each subclass giving a fixed integer
 * discriminator.
 */
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public abstract class BaseTransitionConditionStoreModel : IDiscriminator
{
    public abstract int Discriminator { get; }
}
