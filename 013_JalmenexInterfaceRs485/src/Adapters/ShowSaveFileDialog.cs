/*
 * Asks the user for a single save path with a Windows Forms save dialog; cancelling throws
 * OperationCanceledException instead of returning a value.
 */
using Jalmenex.InterfaceRs485.Adapters;

namespace Jalmenex.InterfaceRs485.Adapters
{
    internal interface IShowSaveFileDialog
    {
        string Show(string filter, string dialogBoxTitle);
    }
}

namespace Jalmenex.InterfaceRs485.Details
{
    internal sealed class ShowSaveFileDialog : IShowSaveFileDialog
    {
        public string Show(string filter, string dialogBoxTitle)
        {
            // OverwritePrompt makes the dialog ask for confirmation before an existing file is
            // chosen.
            var saveDialog = new System.Windows.Forms.SaveFileDialog
            {
                Filter = filter,
                Title = dialogBoxTitle,
                OverwritePrompt = true
            };

            return saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK
                ? saveDialog.FileName
                : throw new OperationCanceledException();
        }
    }
}
