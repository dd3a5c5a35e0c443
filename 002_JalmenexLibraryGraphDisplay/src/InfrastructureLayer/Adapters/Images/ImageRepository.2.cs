/*
 * Keeps ImageAsset objects in memory, keyed by their Hash, and allows each hash only once. Storing
 * a duplicate throws InvalidOperationException, and so does loading an unknown hash. Callers can
 * use ContainsImageByHash or ContainsAnyImage to check first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

internal sealed class ImageRepository : IImageRepository
{
    private readonly Dictionary<string, ImageAsset> _imageAssets 
        = new Dictionary<string, ImageAsset>();

    public void StoreImage(ImageAsset image)
    {
        var result = _imageAssets.TryAdd(image.Hash, image);
        if (result == false)
        {
            throw new InvalidOperationException("Image with the same hash already exists");
        }
    }

    public ImageAsset LoadImageByHash(string hash)
    {
        var result = _imageAssets.TryGetValue(hash, out var imageAsset);
        
        if (result == false)
        {
            throw new InvalidOperationException("Image with specified hash not found");
        }
        
        // The null-forgiving operator holds here because TryGetValue returned true. StoreImage
        // reads image.Hash, so only non-null assets ever reach the dictionary.
        return imageAsset!;
    }

    public IEnumerable<ImageAsset> LoadAll() => _imageAssets.Values;

    public bool ContainsImageByHash(string hash)
        => _imageAssets.ContainsKey(hash);

    public bool ContainsAnyImage() => _imageAssets.Any();
}
