/*
 * Stores an enum property value as a plain int together with an EnumTypeDiscriminator, tagged with
 * discriminator 5.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class EnumValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 5;
        public EnumTypeDiscriminator EnumDiscriminator { get; init; }
        public int Value { get; init; }
    }
}
