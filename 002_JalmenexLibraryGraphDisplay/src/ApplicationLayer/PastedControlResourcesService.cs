/*
 * Copies pasted image resources into the image repository, skipping any whose hash the repository
 * already holds; resources of other kinds are ignored.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class PastedControlResourcesService : IPastedControlResourcesService
    {
        private readonly IImageRepository _imageRepository;

        public PastedControlResourcesService(IImageRepository imageRepository)
        {
            _imageRepository = imageRepository ?? throw new ArgumentNullException(nameof(imageRepository));
        }

        /// <summary>
        /// Only ImageResourceData items are taken; a null collection throws and an empty one does
        /// nothing.
        /// </summary>
        public void AddResources(IReadOnlyCollection<VisualizationResourceData> visualizationResources)
        {
            if (visualizationResources == null)
            {
                throw new ArgumentNullException(nameof(visualizationResources));
            }

            foreach (ImageResourceData imageResource in visualizationResources.OfType<ImageResourceData>())
            {
                AddImage(imageResource);
            }
        }

        /// <summary>
        /// An image already known by hash is neither rebuilt from its bytes nor stored again; a new
        /// one is built from its path and data bytes before storing.
        /// </summary>
        private void AddImage(ImageResourceData imageResource)
        {
            if (_imageRepository.ContainsImageByHash(imageResource.Hash))
            {
                return;
            }

            ImageAsset imageAsset = ImageAsset.FromByteArray(imageResource.ImagePath, imageResource.DataBytes);
            _imageRepository.StoreImage(imageAsset);
        }
    }
}
