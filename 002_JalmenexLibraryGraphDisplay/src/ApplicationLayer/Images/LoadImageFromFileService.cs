/*
 * Loads an image file and rejects it if either side falls outside 1 to 10,000 pixels. Otherwise it
 * stores the image in the repository unless an asset with the same hash is already there.
 * LoadFromDialog asks the user for a file and shows a warning on each failure. LoadFromFile takes
 * a folder and a file name and fails silently. Both return a Result that carries ImageData on
 * success.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
	internal sealed class LoadImageFromFileService : ILoadImageFromFileService
	{
		/// <summary>
		/// The limit applies to each side: 12000x800 is rejected, while 10000x10000 is accepted.
		/// </summary>
		private const int MaxImageSize = 10_000;
		private readonly IBitmapFactory _bitmapFactory;
		private readonly IImageSelectionService _imageSelectionService;
		private readonly IDialogMessageService _dialogMessageService;
		private readonly ICheckFilePathService _checkImageFilePathService;
		private readonly IImageRepository _imageRepository;

		public LoadImageFromFileService(
			IBitmapFactory bitmapFactory,
			IImageSelectionService imageSelectionService,
			IDialogMessageService dialogMessageService,
			ICheckFilePathService checkImageFilePathService,
			IImageRepository imageRepository)
		{
			_bitmapFactory = bitmapFactory;
			_imageSelectionService = imageSelectionService;
			_dialogMessageService = dialogMessageService;
			_checkImageFilePathService = checkImageFilePathService;
			_imageRepository = imageRepository;
		}

		public Result<ImageData> LoadFromDialog()
		{
			var imagePath = _imageSelectionService.SelectImageFileName();
			// A null path means no file was chosen, so this fails without showing a message.
			if (imagePath is null)
				return Result<ImageData>.Failure();

			if (!_checkImageFilePathService.CheckFilePath(imagePath))
			{
				_dialogMessageService.Show(
					Resources.ImageOpenIncorrectPathMessage,
					Resources.JalmenexLogicTitle,
					MessageBoxButton.OK,
					MessageBoxImage.Warning
				);

				return Result<ImageData>.Failure();
			}

			try
			{
				using var imageBitmap = _bitmapFactory.CreateBitmap(imagePath);
				// The bitmap is disposed when the try block exits, on every return path.
				if (IsBitmapSizeNotValid(imageBitmap))
				{
					_dialogMessageService.Show(
						string.Format(Resources.ImageOpenOversizeMessage, MaxImageSize, MaxImageSize),
						Resources.JalmenexLogicTitle,
						MessageBoxButton.OK,
						MessageBoxImage.Warning
					);

					return Result<ImageData>.Failure();
				}

				// The full selected path becomes the asset's name, whereas LoadFromFile passes
				// only the file name.
				var imageAsset = ImageAsset.FromBitmap(imagePath, imageBitmap);
				// Checking the hash first means an identical image loaded twice is stored only
				// once.
				if (!_imageRepository.ContainsImageByHash(imageAsset.Hash))
					_imageRepository.StoreImage(imageAsset);

				return Result<ImageData>.Success(new ImageData(
					imageAsset.ImagePath,
					imageAsset.OriginalSize,
					imageAsset.DataBytes,
					imageAsset.Hash
				));
			}
			catch (Exception)
			{
				// Any exception while loading, measuring or storing shows the same incorrect-path
				// warning as an invalid path does.
				_dialogMessageService.Show(
					Resources.ImageOpenIncorrectPathMessage,
					Resources.JalmenexLogicTitle,
					MessageBoxButton.OK,
					MessageBoxImage.Warning
				);

				return Result<ImageData>.Failure();
			}
		}

		public Result<ImageData> LoadFromFile(string path, string fileName)
		{
			var sourceImagePath = Path.Combine(path, fileName);
			// Unlike the dialog path, every failure here returns without showing a message.
			if (!_checkImageFilePathService.CheckFilePath(sourceImagePath))
				return Result<ImageData>.Failure();

			try
			{
				using var imageBitmap = _bitmapFactory.CreateBitmap(sourceImagePath);
				if (IsBitmapSizeNotValid(imageBitmap))
					return Result<ImageData>.Failure();

				var imageAsset = ImageAsset.FromBitmap(fileName, imageBitmap);
				if (!_imageRepository.ContainsImageByHash(imageAsset.Hash))
					_imageRepository.StoreImage(imageAsset);

				return Result<ImageData>.Success(new ImageData(
					imageAsset.ImagePath,
					imageAsset.OriginalSize,
					imageAsset.DataBytes,
					imageAsset.Hash
				));
			}
			catch
			{
				return Result<ImageData>.Failure();
			}
		}

		private bool IsBitmapSizeNotValid(Bitmap imageBitmap)
		{
			// Sides of zero or less are rejected, as well as sides over the limit.
			return imageBitmap.Width > MaxImageSize
			    || imageBitmap.Height > MaxImageSize
			    || imageBitmap.Width <= 0
			    || imageBitmap.Height <= 0;
		}
	}
}
