/*
 * An action tagged with action discriminator 2 that carries an optional variable reference.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class VariableActionStoreModel : BaseActionStoreModel
    {
        public VariableValueStoreModel? Variable { get; init; }

        public override int Discriminator => 2;
    }
}
