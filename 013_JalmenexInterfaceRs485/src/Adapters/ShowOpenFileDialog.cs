/*
 * Shows a Windows Forms open-file dialog owned by the given window and returns every file the user
 * picked. Multiple selection is on, and closing the dialog without OK throws
 * OperationCanceledException, so callers stop at that point instead of checking for an empty
 * result.
 */
using Jalmenex.InterfaceRs485.Adapters;

namespace Jalmenex.InterfaceRs485.Adapters
{
    internal interface IShowOpenFileDialog
    {
        string[] Show(string initialDirectoryPath, string filter, string dialogBoxTitle);
    }
}

namespace Jalmenex.InterfaceRs485.Details
{
    internal sealed class ShowOpenFileDialog : IShowOpenFileDialog
    {
        private readonly System.Windows.Forms.IWin32Window _owner;

        public ShowOpenFileDialog(System.Windows.Forms.IWin32Window owner)
        {
            _owner = owner;
        }

        public string[] Show(string initialDirectoryPath, string filter, string dialogBoxTitle)
        {
            // FilterIndex is one-based, so the first pattern in filter is preselected;
            // RestoreDirectory puts the process current directory back after the dialog closes.
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                InitialDirectory = initialDirectoryPath,
                Multiselect = true,
                Filter = filter,
                FilterIndex = 1,
                RestoreDirectory = true,
                Title = dialogBoxTitle
            };

            return openFileDialog.ShowDialog(_owner) == System.Windows.Forms.DialogResult.OK
                ? openFileDialog.FileNames
                : throw new OperationCanceledException();
        }
    }
}
