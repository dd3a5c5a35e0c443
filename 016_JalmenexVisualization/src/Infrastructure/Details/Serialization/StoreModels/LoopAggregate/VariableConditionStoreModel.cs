/*
 * Stores a variable-based transition condition by keeping only the variable descriptor's unique
 * id.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public class VariableConditionStoreModel : BaseTransitionConditionStoreModel
{
    public Guid VariableUId { get; init; }
    public override int Discriminator => 2;

    /// <summary>
    /// Only UniqueId is read from the descriptor; nothing else about the variable is saved.
    /// </summary>
    internal static VariableConditionStoreModel From(IVariableDescriptor variableDescriptor)
    {
        return new VariableConditionStoreModel
        {
            VariableUId = variableDescriptor.UniqueId
        };
    }
}
