/*
 * Contract that loads image data either through a selection dialog or from a path and file name,
 * with each result wrapped in Result.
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
