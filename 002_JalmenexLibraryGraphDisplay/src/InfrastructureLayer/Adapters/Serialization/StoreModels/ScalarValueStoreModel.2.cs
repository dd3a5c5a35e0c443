/*
 * Stores a scalar property value as an untyped object plus a ValueDiscriminator, tagged with
 * discriminator 1.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class ScalarValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 1;
        public ScalarValueDiscriminator ValueDiscriminator { get; init; }
        public object? Value { get; init; }
    }
}
