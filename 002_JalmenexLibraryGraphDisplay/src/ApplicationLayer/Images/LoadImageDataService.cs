/*
 * Fetches a stored image asset from the repository by hash and copies its path, original size,
 * bytes and hash into an ImageData for the caller.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images
{
	internal class LoadImageDataService : ILoadImageDataService
	{
		private readonly IImageRepository _imageRepository;

		public LoadImageDataService(IImageRepository imageRepository)
		{
			this._imageRepository = imageRepository;
		}

		public ImageData LoadImageDataByHash(string imageHash)
		{
			var imageAsset = this._imageRepository.LoadImageByHash(imageHash);

			return new ImageData(imageAsset.ImagePath, imageAsset.OriginalSize, imageAsset.DataBytes, imageAsset.Hash);
		}
	}
}
