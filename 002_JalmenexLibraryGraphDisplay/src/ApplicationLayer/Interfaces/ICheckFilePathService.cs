/*
 * Checks a file path and reports the outcome as a bool.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface ICheckFilePathService
    {
        bool CheckFilePath(string path);
    }
}
