/*
 * Shows a reused open-file dialog filtered to JPEG and BMP images, checks the picked path with the
 * injected path checker, and returns that path. A cancelled dialog returns null, and so does a
 * rejected path, after a warning message.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Windows;
using System.Windows.Forms;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions
{
    public class ShowOpenImageFileDialogService(
        ICheckFilePathService checkImageFilePathService,
        IDialogMessageService dialogMessageService)
        : IShowFileDialogService
    {
        private readonly ICheckFilePathService _checkImageFilePathService = checkImageFilePathService;
        private readonly IDialogMessageService _dialogMessageService = dialogMessageService;
        /// <summary>
        /// A single dialog instance is kept for the service's lifetime, so FileName starts as the
        /// Pictures folder path and later holds the previous selection.
        /// </summary>
        private readonly OpenFileDialog _openFileDialog = new()
        {
            Filter = Resources.AllSupportedFiles +
            " (*.jpg; *.jpeg; *.jpe, *.bmp)|*.jpg;*.jpeg;*.jpe;*.bmp|" +
            Resources.AllFiles + " (*.*)|*.*",
            Title = Resources.OpenImageFileDialogTitle,
            FileName = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),
            RestoreDirectory = true
        };

        public string ShowOpenFileDialog()
        {
            if (_openFileDialog.ShowDialog() != DialogResult.OK)
                return null;

            // The check runs after the dialog closes, so a rejected pick is reported to the user
            // rather than returned.
            if (!_checkImageFilePathService.CheckFilePath(_openFileDialog.FileName))
            {
                _dialogMessageService.Show(
                    Resources.ImageOpenIncorrectPathMessage,
                    Resources.JalmenexLogicTitle,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            return _openFileDialog.FileName;
        }
    }
}
