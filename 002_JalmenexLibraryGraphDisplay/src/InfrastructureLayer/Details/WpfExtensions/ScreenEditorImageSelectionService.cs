/*
 * Gives the base image selection service its starting folder: the configured image package path
 * when that directory exists, otherwise the user's Pictures folder.
 */
using System;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using System.IO;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class ScreenEditorImageSelectionService : BaseImageSelectionService
{
	private readonly string _imagePackagePath;

	public ScreenEditorImageSelectionService(string imagePackagePath, ImageExtensionProvider imageExtensionProvider) : base(imageExtensionProvider)
	{
		_imagePackagePath = imagePackagePath;
	}

	protected override string GetInitialDirectory()
	{
		return Directory.Exists(_imagePackagePath) ? _imagePackagePath : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
	}
}
