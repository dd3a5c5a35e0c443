/*
 * Image control that the user picks by double-click. At construction it falls back to a default
 * image when no image hash is stored, and fills the image properties in both cases. It listens for
 * image data changes only after that set-up and stops listening on deactivation.
 */
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public sealed class ImageControlViewModel : BaseImageControlViewModel
{
	public ImageControlViewModel(VisualControlModel model,
								 IReadOnlyThemeManager themeManager,
								 IRemoveImageService removeImageService,
								 ImageBindingManager imageSourceManager,
								 ILoadImageDataService loadImageDataService,
								 IDialogMessageService showMessageBoxService,
								 ILoadImageFromFileService loadImageFromFileService,
								 ILoadDefaultImageService loadDefaultImageService,
								 ICalculateControlCenterService calculateControlCenterService)
	: base(model,
		   themeManager,
		   removeImageService,
		   imageSourceManager,
		   loadImageDataService,
		   showMessageBoxService,
		   loadImageFromFileService,
		   loadDefaultImageService,
		   calculateControlCenterService)
	{
		DoubleClickCommand = new RelayCommand(SelectImageOnDoubleClick);
		InitializeImage();
		// Subscribed after InitializeImage, so setting the default image during construction does
		// not reach OnImageDataChanged.
		ImageDataProperty.ValueChanged += OnImageDataChanged;
	}

	private void InitializeImage()
	{
		// A null or empty hash counts as having no image.
		if (string.IsNullOrEmpty(ImageDataProperty.ImageData.ImageHash))
			SetDefaultImage();

		FillImageProperties();
	}

	protected override void OnDeactivated()
	{
		ImageDataProperty.ValueChanged -= OnImageDataChanged;
		base.OnDeactivated();
	}
}
