/*
 * Contract that returns the file name of a selected image as a string.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IImageSelectionService
    {
        string SelectImageFileName();
    }
}
