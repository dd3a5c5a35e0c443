/*
 * Contract that returns the stored image data for a given image hash.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
    public interface ILoadImageDataService
    {
        ImageData LoadImageDataByHash(string imageHash);
    }
}
