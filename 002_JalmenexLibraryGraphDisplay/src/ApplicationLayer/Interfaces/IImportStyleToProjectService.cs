/*
 * Imports a style from raw file bytes, reporting the outcome as a bool.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    // Import to project
    internal interface IImportStyleToProjectService
    {
        bool Import(byte[] styleFileData);
    }
}
