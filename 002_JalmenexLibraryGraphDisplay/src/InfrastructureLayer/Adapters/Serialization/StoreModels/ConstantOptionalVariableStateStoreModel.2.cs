/*
 * A property value tagged with discriminator 13 that pairs a constant float with an optional
 * variable reference, which may be null.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

internal sealed class ConstantOptionalVariableStateStoreModel : BasePropertyValueStoreModel
{
    public override int Discriminator => 13;

    public float ConstantValue { get; init; }

    public VariableValueStoreModel? Variable { get; init; }
}
