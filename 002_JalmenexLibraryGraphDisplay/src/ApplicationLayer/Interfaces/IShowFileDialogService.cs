/*
 * Defines one call that lets the user pick a file and returns its path.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IShowFileDialogService
    {
        string ShowOpenFileDialog();
    }
}
