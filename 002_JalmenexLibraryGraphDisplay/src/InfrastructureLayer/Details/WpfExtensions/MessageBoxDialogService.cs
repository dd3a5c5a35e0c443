/*
 * Implements the application's dialog interface by forwarding each call unchanged to the WPF
 * MessageBox, with or without an icon, and returning the button the user chose. Each call blocks
 * until the box closes.
 */
using System.Windows;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

class MessageBoxDialogService : IDialogMessageService
{
    public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons)
    {
        return MessageBox.Show(messageBoxText, caption, buttons);
    }

    public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage image)
    {
        return MessageBox.Show(messageBoxText, caption, buttons, image);
    }
}
