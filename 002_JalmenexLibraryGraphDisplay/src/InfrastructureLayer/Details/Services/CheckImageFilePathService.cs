/*
 * Accepts a path only if it names an existing file whose extension appears in the list from the
 * image extension provider, which is copied once at construction.
 */
using System.Collections.Generic;
using System.IO;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services;

internal class CheckImageFilePathService : ICheckFilePathService
{
    private readonly List<string> _supportedFormats;

    public CheckImageFilePathService(ImageExtensionProvider imageExtensionProvider)
    {
        _supportedFormats = new List<string>(imageExtensionProvider.GetImageExtensions());
    }
    
    public bool CheckFilePath(string path)
    {
        // Existence is checked first, so a null or empty path returns false before the extension
        // is read.
        return CheckFileExisting(path) && CheckFileExtension(path);
    }

    private static bool CheckFileExisting(string path) => !string.IsNullOrEmpty(path) && File.Exists(path);

    private bool CheckFileExtension(string path)
    {
        string extension = Path.GetExtension(path);
            
        // Path.GetExtension keeps the leading dot, and List.Contains compares case-sensitively, so
        // the list entries must match that exact form.
        return _supportedFormats.Contains(extension);
    }
}
