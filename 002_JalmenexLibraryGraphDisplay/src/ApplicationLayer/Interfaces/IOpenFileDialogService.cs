/*
 * Returns a file name picked for opening.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IOpenFileDialogService
    {
        string SelectFileName();
    }
}
