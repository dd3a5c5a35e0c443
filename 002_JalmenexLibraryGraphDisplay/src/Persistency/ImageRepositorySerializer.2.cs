/*
 * Moves images between an image repository and the persistence model. Saving scans the controls of
 * the given screens, collects the image hashes their properties reference, loads each distinct
 * hash and copies bytes, size, path and hash into a PersistenceImage. Loading treats the model as
 * legacy when any image lacks a hash: those images are rebuilt from bitmap bytes, and the controls
 * pointing at them are rewritten to carry the new hash. Otherwise each image is rebuilt from its
 * bytes. In both cases an image is stored only if its hash is not already in the repository.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    internal class ImageRepositorySerializer : IImageRepositorySerializer
    {
        /// <summary>
        /// The same repository is the source when saving and the destination when loading.
        /// </summary>
        private readonly IImageRepository _imageRepository;

        internal ImageRepositorySerializer(IImageRepository imageRepository)
        {
            _imageRepository = imageRepository;
        }

        public IEnumerable<PersistenceImage> Serialize(IVisualizationRoot visualizationRoot)
        {
            // Union drops screens that compare equal, so a screen in both lists is scanned only
            // once.
            return SerializeFromScreens(visualizationRoot.SystemScreens.Union(visualizationRoot.UserScreens));
        }

        public void Deserialize(PersistenceModel model)
        {
            // A null or empty image list means there is nothing to load, so the repository is
            // never touched.
            if (model.Images == null || model.Images.Any() == false) return;
            // A single hashless image is enough to send the whole model down the legacy path.
            if (IsStoreModelLegacy(model))
            {
                DeserializeLegacyStoreModels(model);
            }
            else
            {
                DeserializeImageStoreModels(model);
            }
        }

        public IEnumerable<PersistenceImage> SerializeByScreens(IEnumerable<UserScreenNode> screens)
        {
            // Only these nodes' screen models are scanned, so images used only on other screens
            // are left out.
            return SerializeFromScreens(screens.Select(item => item.ScreenModel));
        }


        private IEnumerable<PersistenceImage> SerializeFromScreens(IEnumerable<IGraphicScreen> screens)
        {
            // Walks screens, then controls, then properties, and keeps only image properties.
            // Distinct means an image used by three controls yields one hash.
            var hashList = screens.SelectMany(item => item.ControlElements)
                                  .SelectMany(item => item.Properties)
                                  .OfType<IImageDataProperty>()
                                  .SelectMany(item => item.GetImageHashes())
                                  .Distinct();
            // ToArray performs one repository load per hash now, rather than on each enumeration.
            return hashList.Select(item => _imageRepository.LoadImageByHash(item))
                           .Select(item => ToStoreModel(item))
                           .ToArray();
        }

        private static bool IsStoreModelLegacy(PersistenceModel storeModel)
        {
            return storeModel.Images.Any(item => string.IsNullOrEmpty(item.Hash));
        }

        private void DeserializeLegacyStoreModels(PersistenceModel model)
        {
            foreach (PersistenceImage imageStoreModel in model.Images)
            {
                // A control references this image when one of its ImageControlData properties has
                // a ControlId in the image's Ids set.
                PersistenceControl[] refControls = model.Controls.Where(control => control.Properties.Any(item =>
                    item.Value is ImageControlData data && imageStoreModel.Ids.Contains(data.ControlId))).ToArray();
                
                // The first non-null ImageData path among those controls is used, or the empty
                // string if there is none.
                string imagePath = refControls.SelectMany(control => control.Properties)
                                              .Select(property => property.Value)
                                              .OfType<ImageData>()
                                              .FirstOrDefault(item => item.ImagePath != null)?
                                              .ImagePath ?? string.Empty;
                // The stream and the bitmap are disposed at the end of each pass, after the asset
                // has been built from them.
                using var memoryStream = new MemoryStream(imageStoreModel.Image);
                using var bitmap = new Bitmap(memoryStream);
                var image = ImageAsset.FromBitmap(imagePath, bitmap);
                // Legacy records that yield the same hash share one stored image.
                if (_imageRepository.ContainsImageByHash(image.Hash) == false)
                {
                    _imageRepository.StoreImage(image);
                }

                // Each referencing control has its first ImageData value replaced with hash, path
                // and size. Controls without such a property are skipped.
                foreach (PersistenceControl control in refControls)
                {
                    PersistanceProperty imagePathProperty = control.Properties.FirstOrDefault(item => item.Value is ImageData);
                    if (imagePathProperty != null) imagePathProperty.Value = new ImageData
                    {
                        ImageHash = image.Hash,
                        ImagePath = image.ImagePath,
                        ImageWidth = image.OriginalSize.Width,
                        ImageHeight = image.OriginalSize.Height
                    };
                }
            }
        }

        private void DeserializeImageStoreModels(PersistenceModel storeModel)
        {
            // Only the bytes and the path are read from each record. Width, Height and Hash are
            // recomputed by the asset.
            foreach (PersistenceImage imageStoreModel in storeModel.Images)
            {
                ImageAsset image = ToImageModel(imageStoreModel);
                if (_imageRepository.ContainsImageByHash(image.Hash) == false)
                {
                    _imageRepository.StoreImage(image);
                }
            }
        }

        /// <summary>
        /// Ids keeps its default empty set in records written here.
        /// </summary>
        private static PersistenceImage ToStoreModel(ImageAsset image) => new()
        {
            Hash = image.Hash,
            Width = image.OriginalSize.Width,
            Height = image.OriginalSize.Height,
            ImagePath = image.ImagePath,
            Image = image.DataBytes
        };

        private static ImageAsset ToImageModel(PersistenceImage storeModel) =>
            ImageAsset.FromByteArray(storeModel.ImagePath, storeModel.Image);
    }
}
