/*
 * Contract for showing a message box, with or without an icon, and returning the chosen
 * MessageBoxResult.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IDialogMessageService
    {
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons);

        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage image);
    }
}
