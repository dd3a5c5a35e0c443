/*
 * Contract that checks a file path and returns the result as a boolean.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface ICheckFilePathService
    {
        bool CheckFilePath(string path);
    }
}
