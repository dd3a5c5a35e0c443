/*
 * Loads image data either through a dialog or from a given path and file name, wrapping the
 * outcome in a Result.
 */
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
    public interface ILoadImageFromFileService
    {
        Result<ImageData> LoadFromDialog();

        Result<ImageData> LoadFromFile(string path, string fileName);
    }
}
