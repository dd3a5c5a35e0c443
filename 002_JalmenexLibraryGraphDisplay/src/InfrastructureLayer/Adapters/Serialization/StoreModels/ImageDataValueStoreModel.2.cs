/*
 * Refers to an image by path, hash, width and height as a property value tagged with discriminator
 * 3. Path and hash stay null unless set.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class ImageDataValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 3;
        public string ImagePath { get; init; } = null!;
        public string ImageHash { get; init; } = null!;
        public int ImageWidth { get; init; }
        public int ImageHeight { get; init; }
    }
}
