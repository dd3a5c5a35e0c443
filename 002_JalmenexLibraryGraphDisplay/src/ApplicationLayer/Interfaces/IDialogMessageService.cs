using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Asks the user or tells him something in a message box.
    /// </summary>
    public interface IDialogMessageService
    {
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons);

        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage image);
    }
}
