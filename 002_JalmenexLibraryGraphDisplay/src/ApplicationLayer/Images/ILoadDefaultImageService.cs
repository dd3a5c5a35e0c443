/*
 * Supplies the default image data for a screen of the given width and height.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
    public interface ILoadDefaultImageService
    {
        ImageData LoadDefaultImage(int screenWidth, int screenHeight);
    }
}
