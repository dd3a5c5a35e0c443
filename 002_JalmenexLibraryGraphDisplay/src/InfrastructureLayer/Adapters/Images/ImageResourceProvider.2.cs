/*
 * Keeps custom display sizes for images by hash and yields the images used on a visualization
 * root's screens. The root must be set once through SetVisualizationRoot before LoadAll or
 * ContainsAnyImage is used. LoadAll gathers the distinct hashes from image data properties on all
 * system and user screens. It then loads each image from the repository, using any size recorded
 * with SetSize instead of the original size.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

internal class ImageResourceProvider : IImageSizeManager, IDeviceImageRepository
{
    private readonly Dictionary<string, ImageSize> _imageSizes;
    private readonly IImageRepository _imageRepository;

    private IVisualizationRoot? _visualizationRoot = null;

    public ImageResourceProvider(IImageRepository imageRepository)
    {
        _imageRepository = imageRepository;
        _imageSizes = new Dictionary<string, ImageSize>();
    }

    public void SetVisualizationRoot(IVisualizationRoot visualizationRoot)
    {
        if (_visualizationRoot is not null)
        {
            throw new System.InvalidOperationException("Visualization root is already initialized");
        }
        _visualizationRoot = visualizationRoot;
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

    /// <summary>
    /// An unknown hash returns a -1 by -1 size instead of throwing, so a negative size marks a hash
    /// with no custom size.
    /// </summary>
    public ImageSize GetSizeByHash(string imageHash)
    {
        if (!_imageSizes.TryGetValue(imageHash, out var size))
        {
            return new ImageSize(-1, -1);
        }
        return size;
    }
    /// <summary>
    /// Runs lazily as an iterator. The root check and the repository loads happen during
    /// enumeration, not at the call, and custom sizes are read as each image is produced.
    /// </summary>
    public IEnumerable<IDeviceImage> LoadAll()
    {
        if (_visualizationRoot is null)
        {
            throw new System.InvalidOperationException();
        }

        // Union drops screens that appear in both lists, and Distinct makes an image shared by
        // several controls load only once.
        string[] imageHashes = _visualizationRoot.SystemScreens
            .Union(_visualizationRoot.UserScreens)
            .SelectMany(item => item.ControlElements)
            .SelectMany(item => item.Properties)
            .OfType<IImageDataProperty>()
            .SelectMany(item => item.GetImageHashes())
            .Distinct()
            .ToArray();

        foreach (string hash in imageHashes)
        {
            ImageAsset data = _imageRepository.LoadImageByHash(hash);
            if (_imageSizes.TryGetValue(hash, out ImageSize customDisplayedSize))
            {
                yield return new DeviceImageData(
                    data.DataBytes,
                    customDisplayedSize.Width,
                    customDisplayedSize.Height,
                    data.Hash
                );
            }
            else
            {
                yield return new DeviceImageData(
                    data.DataBytes,
                    data.OriginalSize.Width,
                    data.OriginalSize.Height,
                    data.Hash
                );
            }

        }
    }

    public bool ContainsAnyImage()
    {
        // Asks the repository first and only then walks the screens, which needs the root to be
        // set. It returns true when any control has an image data property, whether or not that
        // property holds hashes.
        if (_imageRepository.ContainsAnyImage())
        {
            return _visualizationRoot!.SystemScreens
                .Union(_visualizationRoot.UserScreens)
                .SelectMany(item => item.ControlElements)
                .SelectMany(item => item.Properties)
                .Any(item => item is IImageDataProperty);
        }
        return false;
    }
}
