using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer
{
    /// <summary>
    /// The project's images, one asset per content hash.
    /// </summary>
    public interface IImageRepository
    {
        void StoreImage(ImageAsset image);

        ImageAsset LoadImageByHash(string hash);

        bool ContainsImageByHash(string hash);

        bool ContainsAnyImage();
    }
}
