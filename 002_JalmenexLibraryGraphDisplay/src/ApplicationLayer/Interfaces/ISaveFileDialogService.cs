/*
 * Returns a file name picked for saving.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface ISaveFileDialogService
    {
        string SelectFileName();
    }
}
