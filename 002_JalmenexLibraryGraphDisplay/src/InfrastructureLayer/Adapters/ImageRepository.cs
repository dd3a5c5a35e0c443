using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Persistency;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters
{
    /// <summary>
    /// Implements CRUD operations for source images of graphs controls 
    /// (need to keep source image in a separate place for enabling the image resizing).
    /// </summary>
    internal sealed class ImageRepository: IImageRepository, DomainLayer.IImageRepository, IDeviceImageRepository
    {
        private readonly List<PersistenceImage> _images;
        private readonly IImageComparer _imageComparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageRepository" /> class.
        /// </summary>
        public ImageRepository(IImageComparer imageComparer)
        {
            _imageComparer = imageComparer;
            _images = new List<PersistenceImage>();
        }

        public IEnumerable<IDeviceImage> LoadAll()
        {
            return _images;
        }
        /// <summary>
        /// Determines whether the repository contains any image.
        /// </summary>
        /// <returns><c>true</c> if this instance contains any image; otherwise, <c>false</c>.</returns>
        public bool ContainsAnyImage()
        {
            return _images.Any();
        }

        /// <summary>
        /// Initializes the specified images.
        /// </summary>
        /// <param name="images">The images.</param>
        public void Initialize(IReadOnlyCollection<PersistenceImage> images)
        {
            // Initialize replaces the contents instead of merging, so ids from earlier content
            // cannot survive.
            if (_images.Count > 0)
            {
                _images.Clear();
            }

            _images.AddRange(images);
        }
        /// <summary>
        /// Loads all stored images.
        /// </summary>
        /// <returns>All stored images.</returns>
        public IEnumerable<PersistenceImage> LoadAllImages()
        {
            return _images;
        }

        /// <summary>
        /// Adds the source image of a control.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns><c>true</c> if the set of stored images has changed; otherwise, <c>false</c>.</returns>
        public bool TryAddSourceImage(ControlImage image)
        {
            var isImageDeleted = false;
            if (ContainsImageByControlId(image.ControlId))
            {
                // The control already refers to an identical picture, so nothing changes.
                if (ContainsSameImage(image))
                {
                    return false;
                }

                // The control's old picture is removed before matching the new one. A shared entry
                // only loses this id and reports false.
                isImageDeleted = DeleteImageByControlId(image.ControlId);
            }

            // Pixel-identical pictures are stored once and shared by control ids. Here the control
            // joins an existing entry, and the result is true only if its previous, unshared entry
            // was removed.
            foreach (var imageStoreModel in _images.Where(imageStoreModel => IsTheSameImage(image.SourceImage, imageStoreModel.Image)))
            {
                imageStoreModel.Ids.Add(image.ControlId);
                return isImageDeleted;
            }

            // No identical picture exists yet, so a new entry is created that holds only this
            // control id.
            _images.Add(From(image));
            return true;
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <param name="controlId">The control identifier.</param>
        /// <returns>Image item.</returns>
        public Bitmap GetImageByControlId(Guid controlId)
        {
            // Returns null when no entry holds the control id.
            return _images.FirstOrDefault(image => image.Ids.Contains(controlId))?.Image;
        }

        public bool TryDeleteSourceImageByControlId(Guid controlId)
        {
            return DeleteImageByControlId(controlId);
        }

        private bool ContainsSameImage(ControlImage image)
        {
            return _images.Any(item => item.Ids.Contains(image.ControlId) && IsTheSameImage(image.SourceImage, item.Image));
        }

        private bool ContainsImageByControlId(Guid controlId) => _images.Any(item => item.Ids.Contains(controlId));

        private bool DeleteImageByControlId(Guid controlId)
        {
            var imageModel = _images.FirstOrDefault(image => image.Ids.Contains(controlId));
            if (imageModel == null)
            {
                return false;
            }

            // Another control still uses this picture, so only the id is detached and the stored
            // set of pictures stays unchanged.
            if (imageModel.Ids.Count > 1)
            {
                imageModel.Ids.Remove(controlId);
                return false;
            }

            _images.Remove(imageModel);
            return true;
        }

        private static PersistenceImage From(ControlImage image)
        {
            return new PersistenceImage(image.SourceImage, new[] { image.ControlId });
        }

        private bool IsTheSameImage(Bitmap image1, Bitmap image2) => _imageComparer.ArEqual(image1, image2);
    }
}
