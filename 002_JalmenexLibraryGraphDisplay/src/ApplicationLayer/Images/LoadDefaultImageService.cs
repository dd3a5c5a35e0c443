/*
 * Supplies the built-in default control image, scaled to the screen size. It builds the image
 * once, stores it in the image repository and reuses it by hash afterwards. A display
 * configuration message with a different size clears the hash, so the next request builds a new
 * copy at that size.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;
using CommunityToolkit.Mvvm.Messaging;
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
	internal sealed class LoadDefaultImageService : ILoadDefaultImageService
	{
		private readonly IImageRepository _imageRepository;
		private string _defaultImageHash;
		/// <summary>
		/// These -1 values are never compared while the hash is null, because the handler returns
		/// first.
		/// </summary>
		private int _defaultImageWidth = -1;
		private int _defaultImageHeight = -1;

		internal LoadDefaultImageService(IImageRepository imageRepository, IMessenger messenger)
		{
			this._imageRepository = imageRepository;

			messenger.Register<UpdateDisplayConfigurationMessage>(this, HandleDisplaySizeChanged);
		}

		public ImageData LoadDefaultImage(int screenWidth, int screenHeight)
		{
			// Once a hash is cached, later calls ignore screenWidth and screenHeight and load the
			// stored image by that hash.
			if (this._defaultImageHash == null)
			{
				using var imageBitmap = new Bitmap(Resources.ControlImageDefault_1920x1440, screenWidth, screenHeight);
				var imageAsset = ImageAsset.FromBitmap(Resources.DefaultImageName, imageBitmap);
				this._defaultImageHash = imageAsset.Hash;
				this._defaultImageWidth = imageAsset.OriginalSize.Width;
				this._defaultImageHeight = imageAsset.OriginalSize.Height;

				if (!this._imageRepository.ContainsImageByHash(imageAsset.Hash))
					this._imageRepository.StoreImage(imageAsset);

				return new ImageData(imageAsset.ImagePath, imageAsset.OriginalSize, imageAsset.DataBytes, imageAsset.Hash);
			}

			var image = this._imageRepository.LoadImageByHash(this._defaultImageHash);

			return new ImageData(image.ImagePath, image.OriginalSize, image.DataBytes, image.Hash);
		}

		private void HandleDisplaySizeChanged(object recipient, UpdateDisplayConfigurationMessage message)
		{
			if (this._defaultImageHash == null)
				return;

			// Compares the new display size with the size the default was built at. Example: a
			// default built at 800x480 is kept on an 800x480 message but cleared on 1024x600.
			if (this._defaultImageWidth == message.DisplayDescriptor.Width &&
			    this._defaultImageHeight == message.DisplayDescriptor.Height)
				return;

			this._defaultImageHash = null;
		}
	}
}
