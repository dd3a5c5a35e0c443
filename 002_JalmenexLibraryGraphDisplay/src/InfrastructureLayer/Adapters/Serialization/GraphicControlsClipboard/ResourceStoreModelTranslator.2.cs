/*
 * Converts clipboard resource data to and from serializable store models. Only the image pair,
 * ImageResourceData and ImageStoreModel, is supported, and any other subtype throws
 * ArgumentOutOfRangeException in either direction.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal class ResourceStoreModelTranslator : IResourceStoreModelTranslator
    {
        public BaseResourceStoreModel ToStoreModel(VisualizationResourceData resourceData)
        {
            return resourceData switch
            {
                ImageResourceData imageData => CreateImageStoreModel(imageData),
                _ => throw new ArgumentOutOfRangeException(nameof(resourceData))
            };
        }

        /// <summary>
        /// Assigns the bytes, hash, path and both dimensions across unchanged, with no validation.
        /// </summary>
        private static BaseResourceStoreModel CreateImageStoreModel(ImageResourceData imageData)
        {
            return new ImageStoreModel
            {
                ImageBytes = imageData.DataBytes,
                Hash = imageData.Hash,
                ImagePath = imageData.ImagePath,
                Height = imageData.Height,
                Width = imageData.Width
            };
        }

        /// <summary>
        /// Inverse of ToStoreModel, so an image keeps the same five values through a round trip.
        /// </summary>
        public VisualizationResourceData ToResourceData(BaseResourceStoreModel resourceStoreModel)
        {
            return resourceStoreModel switch
            {
                ImageStoreModel storeModel => CreateImageData(storeModel),
                _ => throw new ArgumentOutOfRangeException(nameof(resourceStoreModel))
            };
        }

        private static VisualizationResourceData CreateImageData(ImageStoreModel storeModel)
        {
            // Arguments are passed by position in the order path, width, height, bytes, hash,
            // which must stay in step with the ImageResourceData constructor.
            return new ImageResourceData(
                storeModel.ImagePath,
                storeModel.Width,
                storeModel.Height,
                storeModel.ImageBytes,
                storeModel.Hash
            );
        }
    }
}
