/*
 * Stores ellipse settings as a property value tagged with discriminator 12: an int type code and
 * unsigned 16-bit sector begin and end angles.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class EllipseDataValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 12;
        public int Type { get; init; }
        public ushort SectorBeginAngle { get; init; }
        public ushort SectorEndAngle { get; init; }
    }
}
