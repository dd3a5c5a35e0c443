/*
 * Moves images between an image repository and the stored model. On save, it walks screens down to
 * their controls and image properties, collects each distinct image hash, loads that image from
 * the repository and turns it into a stored record. On load, it picks one of two paths. If any
 * stored image lacks a hash, the model counts as legacy: each image is matched to controls through
 * old control ids and those controls' image values are rewritten. Otherwise each image is rebuilt
 * from its bytes and added to the repository when its hash is not already there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using AdapterImageData = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ImageData;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    internal class ImageRepositorySerializer : IImageRepositorySerializer
    {
        private readonly IImageRepository _imageRepository;

        internal ImageRepositorySerializer(
            IImageRepository imageRepository)
        {
            _imageRepository = imageRepository;
        }

        public IEnumerable<PersistenceImage> Serialize(
            IVisualizationRoot visualizationRoot)
        {
            // Union drops any screen that appears in both the system and user lists, so no screen
            // is walked twice.
            return SerializeFromScreens(visualizationRoot.SystemScreens.Union(visualizationRoot.UserScreens));
        }

        public void Deserialize(
            PersistenceModel model)
        {
            // A null or empty image list returns early, so the legacy check below never runs Any
            // on null.
            if (model.Images == null || !model.Images.Any())
            {
                return;

            }
            if (IsStoreModelLegacy(model))
            {
                DeserializeLegacyStoreModels(model);
            }
            else
            {
                DeserializeImageStoreModels(model);
            }
        }

        public IEnumerable<PersistenceImage> SerializeByScreens(
            IEnumerable<UserScreenNode> screens)
        {
            // Only the screen model of each node is walked, so both serialize paths share one
            // pipeline.
            return SerializeFromScreens(screens.Select(item => item.ScreenModel));
        }

        private IEnumerable<PersistenceImage> SerializeFromScreens(
            IEnumerable<IGraphicScreen> screens)
        {
            // Distinct makes an image used by several controls or screens get written once.
            // ToArray runs every repository load now, not when the caller later enumerates.
            return screens
                .SelectMany(item => item.ControlElements)
                .SelectMany(item => item.Properties)
                .OfType<IImageDataProperty>()
                .SelectMany(item => item.GetImageHashes())
                .Distinct()
                .Select(item => _imageRepository.LoadImageByHash(item))
                .Select(ToStoreModel)
                .ToArray();
        }

        private static bool IsStoreModelLegacy(
            PersistenceModel storeModel)
        {
            // One image with a null or empty Hash marks the whole model as legacy. For example,
            // with three images where only one has an empty Hash, all three take the legacy path.
            return storeModel.Images.Any(item => String.IsNullOrEmpty(item.Hash));
        }

        private void DeserializeLegacyStoreModels(
            PersistenceModel model)
        {
            // для каждого изображения пытаемся найти контрол с подходящим ID
            // если найден, значит этого изображения в CML ранее не встречалось
            // соответственно для контрола необходимо заменить значение свойства на ImageData 
            foreach (PersistenceImage imageStoreModel in model.Images)
            {
                // Controls are chosen by an ImageControlData property whose ControlId is in this
                // image's old Ids set.
                PersistenceControl[] controlsWithTargetImage = model.Controls
                    .Where(control => control.Properties.Any(item => item.Value is ImageControlData controlImageData && imageStoreModel.Ids.Contains(controlImageData.ControlId)))
                    .ToArray();
                // The path comes from the first AdapterImageData on the matched controls that has
                // a non-null path. It falls back to an empty string when there is none or no
                // control matched.
                string path = controlsWithTargetImage
                        .SelectMany(control => control.Properties)
                        .Select(property => property.Value)
                        .OfType<AdapterImageData>()
                        .FirstOrDefault(item => item.ImagePath != null)?
                        .ImagePath
                    ?? String.Empty;
                // The stream stays open for the whole life of the Bitmap, since the bitmap is
                // disposed first in the nested using.
                using (MemoryStream stream = new MemoryStream(imageStoreModel.Image))
                {
                    using (var image = new System.Drawing.Bitmap(stream))
                    {
                        var assetImage = ImageAsset.FromBitmap(path, image);
                        // The hash comes from the asset built from the bitmap. Images that are
                        // already in the repository are not stored again, but the controls are
                        // still rewritten below.
                        if (!_imageRepository.ContainsImageByHash(assetImage.Hash))
                        {
                            _imageRepository.StoreImage(assetImage);
                        }

                        foreach (PersistenceControl control in controlsWithTargetImage)
                        {
                            // так как ранее контрола исключительно работал с изображением, то данное действие должно быть корректно
                            PersistanceProperty imageProperty = control.Properties
                                .FirstOrDefault(item => item.Value is AdapterImageData);
                            // Only the first AdapterImageData property of each control is
                            // replaced. A control without one is left unchanged.
                            if (imageProperty != null)
                            {
                                imageProperty.Value = new AdapterImageData()
                                {
                                    ImageHash = assetImage.Hash,
                                    ImagePath = assetImage.ImagePath,
                                    ImageWidth = assetImage.OriginalSize.Width,
                                    ImageHeight = assetImage.OriginalSize.Height
                                };
                            }
                        }
                    }
                }
            }
        }

        private void DeserializeImageStoreModels(
            PersistenceModel storeModel)
        {
            foreach (var imageStoreModel in storeModel.Images)
            {
                var imageModel = ToImageModel(imageStoreModel);

                // The check uses the hash of the asset rebuilt from the bytes, not the stored Hash
                // field.
                if (_imageRepository.ContainsImageByHash(imageModel.Hash))
                {
                    continue;
                }

                _imageRepository.StoreImage(imageModel);
            }
        }

        private static PersistenceImage ToStoreModel(
            ImageAsset image)
        {
            // Copies the asset's hash, original size, path and raw bytes into a stored record.
            return new PersistenceImage()
            {
                Hash = image.Hash,
                Width = image.OriginalSize.Width,
                Height = image.OriginalSize.Height,
                ImagePath = image.ImagePath,
                Image = image.DataBytes
            };
        }

        private static ImageAsset ToImageModel(
            PersistenceImage storeModel)
        {
            // Only the path and bytes are used. The stored Width, Height and Hash are not read
            // here, because the asset supplies its own.
            return ImageAsset.FromByteArray(storeModel.ImagePath, storeModel.Image);
        }
    }
}
