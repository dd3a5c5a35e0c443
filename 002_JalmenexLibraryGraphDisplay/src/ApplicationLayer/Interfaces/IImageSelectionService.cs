/*
 * Returns a file name chosen for an image.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IImageSelectionService
    {
        string SelectImageFileName();
    }
}
