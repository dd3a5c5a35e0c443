/*
 * Image selection service whose only change to its base class is the starting folder, the current
 * user's Pictures folder. The ImageExtensionProvider is passed straight to the base constructor.
 */
using System;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class LoadingScreenImageSelectionService : BaseImageSelectionService
{
    public LoadingScreenImageSelectionService(ImageExtensionProvider imageExtensionProvider) : base(
        imageExtensionProvider)
    {
    }

    protected override string GetInitialDirectory()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
    }
}
