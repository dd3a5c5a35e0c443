/*
 * Shows a file dialog filtered to the supported image extensions and returns the chosen path,
 * remembering its folder for the next call. Derived classes supply the starting folder, which is
 * used until a file has been picked.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public abstract class BaseImageSelectionService : IImageSelectionService
{
    private readonly OpenFileDialog _openFileDialog;

    private string _lastUsedDirectory;

    protected BaseImageSelectionService(ImageExtensionProvider imageExtensionProvider)
    {
        var preparedExtensions = imageExtensionProvider
            .GetImageExtensions()
            .Select(item => "*" + item);

        // Each extension gets a leading asterisk and they are joined with "; ". The same list
        // serves as both the visible label and the pattern, and a second entry matches all files.
        var filter = string.Join("; ", preparedExtensions);
        _openFileDialog = new OpenFileDialog
        {
            Filter = $"{Resources.AllSupportedFiles} ({filter})|{filter}|{Resources.AllFiles} (*.*)|*.*",
            Title = Resources.OpenImageFileDialogTitle
        };
    }

    public string SelectImageFileName()
    {
        _openFileDialog.InitialDirectory = _lastUsedDirectory ?? GetInitialDirectory();
        // Clearing the name hides the previous choice. A cancelled dialog returns null and keeps
        // the remembered folder.
        _openFileDialog.FileName = string.Empty;
        var dialogResult = _openFileDialog.ShowDialog();
        if (dialogResult != DialogResult.OK)
            return null;
        
        _lastUsedDirectory = Path.GetDirectoryName(_openFileDialog.FileName);
        return _openFileDialog.FileName;
    }

    protected abstract string GetInitialDirectory();
}
