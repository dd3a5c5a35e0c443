/*
 * Keeps image sizes keyed by image hash, with calls to set or read one entry and to reset one or
 * all.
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
