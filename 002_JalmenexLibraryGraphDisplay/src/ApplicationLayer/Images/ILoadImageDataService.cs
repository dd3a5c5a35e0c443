/*
 * Looks up image data by the image's hash string.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
    public interface ILoadImageDataService
    {
        ImageData LoadImageDataByHash(string imageHash);
    }
}
