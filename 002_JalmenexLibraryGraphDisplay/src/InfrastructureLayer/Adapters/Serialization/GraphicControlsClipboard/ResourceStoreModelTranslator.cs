/*
 * Translates clipboard resource data to and from serialization store models. Only images are
 * supported, and path, size, bytes and hash are copied field by field in both directions.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal class ResourceStoreModelTranslator : IResourceStoreModelTranslator
    {
        public StoreModels.BaseResourceStoreModel ToStoreModel(ApplicationLayer.BoundaryObjects.Clipboard.VisualizationResourceData resourceData)
        {
            // Any other VisualizationResourceData subtype, or null, fails the pattern and throws
            // ArgumentOutOfRangeException.
            if(resourceData is ApplicationLayer.BoundaryObjects.Clipboard.ImageResourceData imageModel)
            {
                return CreateImageStoreModel(imageModel);
            }

            throw new ArgumentOutOfRangeException(nameof(resourceData));
        }

        private static StoreModels.BaseResourceStoreModel CreateImageStoreModel(ApplicationLayer.BoundaryObjects.Clipboard.ImageResourceData imageData)
        {
            // Every field is mapped one to one, so CreateImageData can rebuild an
            // ImageResourceData with the same values.
            StoreModels.ImageStoreModel model = new()
            {
                ImageBytes = imageData.DataBytes,
                Hash = imageData.Hash,
                ImagePath = imageData.ImagePath,
                Height = imageData.Height,
                Width = imageData.Width
            };

            return model;
        }

        public ApplicationLayer.BoundaryObjects.Clipboard.VisualizationResourceData ToResourceData(StoreModels.BaseResourceStoreModel resourceStoreModel)
        {
            // Only ImageStoreModel is accepted; null or any other store subtype throws
            // ArgumentOutOfRangeException.
            if(resourceStoreModel is StoreModels.ImageStoreModel imageStoreModel)
            {
                return CreateImageData(imageStoreModel);
            }

            throw new ArgumentOutOfRangeException(nameof(resourceStoreModel));
        }

        private static ApplicationLayer.BoundaryObjects.Clipboard.VisualizationResourceData CreateImageData(StoreModels.ImageStoreModel storeModel)
        {
            // Arguments are passed positionally as path, width, height, bytes and hash. Width and
            // height share a position-only handoff, so their order must match the
            // ImageResourceData constructor.
            return new ApplicationLayer.BoundaryObjects.Clipboard.ImageResourceData(storeModel.ImagePath, storeModel.Width, storeModel.Height, storeModel.ImageBytes, storeModel.Hash);
        }
    }
}
