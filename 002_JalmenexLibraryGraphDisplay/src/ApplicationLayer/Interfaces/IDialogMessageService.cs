using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IDialogMessageService
    {
        /// <summary>
        /// Mirrors the WPF MessageBox.Show overloads, with an optional icon in the second form.
        /// </summary>
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage image);
    }
}
