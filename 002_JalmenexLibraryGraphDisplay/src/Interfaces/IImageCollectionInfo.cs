/*
 * Exposes an image repository with its title, a settable image and image id, and a display
 * descriptor.
 */
using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
	public interface IImageCollectionInfo
	{
		ImagesRepository ImageCollection { get; }

		string ImageCollectionTitle { get; }

		ImageInfo Image { get; set; }

        Guid ImageId { get; set; }
        IDisplayDescriptor DisplayDescriptor { get; }
	}
}
