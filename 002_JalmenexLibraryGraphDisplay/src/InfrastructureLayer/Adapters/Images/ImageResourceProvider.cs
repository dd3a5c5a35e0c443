/*
 * Pairs image assets from the repository with optional per-hash display sizes and returns them as
 * device images. The sizes are held in memory as overrides, and an image with no override keeps
 * its original size. LoadAll and ContainsAnyImage walk the screens of the visualization root, so
 * SetVisualizationRoot must be called, exactly once, before either; LoadAll throws without it.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

internal class ImageResourceProvider : IImageSizeManager, IDeviceImageRepository
{
    private readonly Dictionary<string, ImageSize> _imageSizes;
    private readonly IImageRepository _imageRepository;
    private IVisualizationRoot? _visualizationRoot;

    public ImageResourceProvider(IImageRepository imageRepository)
    {
        _imageRepository = imageRepository;
        _imageSizes = new Dictionary<string, ImageSize>();
    }

    public void SetVisualizationRoot(IVisualizationRoot visualizationRoot)
    {
        if (_visualizationRoot != null)
        {
            throw new InvalidOperationException("Visualization root is already initialized");
        }

        _visualizationRoot = visualizationRoot!;
    }

    public void SetSize(string imageHash, ImageSize size)
    {
        _imageSizes[imageHash] = size;
    }

    public void ResetSizes()
    {
        _imageSizes.Clear();
    }

    public void ResetSizeByHash(string imageHash)
    {
        _imageSizes.Remove(imageHash);
    }

    public ImageSize GetSizeByHash(string imageHash)
    {
        var sizeExistsInStorage = _imageSizes.TryGetValue(imageHash, out var size);

        if (sizeExistsInStorage)
        {
            return size!;
        }

        // When no override is stored, returns a size of -1 by -1 instead of null.
        return new ImageSize(-1, -1);
    }

    public IEnumerable<IDeviceImage> LoadAll()
    {
        if (_visualizationRoot == null)
        {
            throw new InvalidOperationException();
        }

        // Collects the image hashes referenced by image-data properties on system and user
        // screens. Union and Distinct drop repeated screens and repeated hashes, so each image is
        // yielded only once.
        var imageHashes = _visualizationRoot!.SystemScreens.Union(_visualizationRoot.UserScreens)
            .SelectMany(item => item.ControlElements)
            .SelectMany(item => item.Properties)
            .OfType<IImageDataProperty>()
            .SelectMany(item => item.GetImageHashes())
            .Distinct();

        // Because the method is an iterator, none of its body runs until the caller starts
        // enumerating, and that includes the root check above.
        var images = imageHashes.ToArray();

        foreach (var imageHash in images)
        {
            // Throws if a referenced hash has no asset in the repository.
            var image = _imageRepository.LoadImageByHash(imageHash);
            
            if (_imageSizes.TryGetValue(imageHash, out var imageSize))
            {
                yield return new DeviceImageData(image.DataBytes, imageSize.Width, imageSize.Height, image.Hash);
            }
            else
            {
                yield return new DeviceImageData(image.DataBytes, image.OriginalSize.Width, image.OriginalSize.Height, image.Hash);
            }
        }
    }

    public bool ContainsAnyImage()
    {
        if (_imageRepository.ContainsAnyImage())
        {
            // Returns true only when the repository holds images and some control property on a
            // screen is an image-data property. It does not check whether that property references
            // a stored hash.
            var imageDataPropertiesInVirtualMachine = _visualizationRoot!.SystemScreens
                .Union(_visualizationRoot.UserScreens)
                .SelectMany(item => item.ControlElements)
                .SelectMany(item => item.Properties)
                .Where(item=>item is IImageDataProperty);

            return imageDataPropertiesInVirtualMachine.Any();
        }

        return false;
    }
}
