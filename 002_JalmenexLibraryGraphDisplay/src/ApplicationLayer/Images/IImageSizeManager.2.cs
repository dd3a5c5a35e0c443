/*
 * Contract for keeping image sizes keyed by image hash, with lookup by hash, reset of one hash and
 * reset of all sizes.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
    internal interface IImageSizeManager
    {
        void SetSize(string imageHash, ImageSize size);

        void ResetSizes();

        void ResetSizeByHash(string imageHash);

        ImageSize GetSizeByHash(string imageHash);
    }
}
