/*
 * In-memory store of image assets keyed by hash, where each hash can be stored only once.
 * StoreImage throws on a duplicate hash and LoadImageByHash throws on a missing one, so callers
 * can test with ContainsImageByHash first.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

internal sealed class ImageRepository : IImageRepository
{
    private readonly Dictionary<string, ImageAsset> _imageAssets = new();

    public void StoreImage(ImageAsset image)
    {
        if (_imageAssets.ContainsKey(image.Hash))
        {
            throw new InvalidOperationException("Image with the same hash already exists");
        }

        _imageAssets.Add(image.Hash, image);
    }

    public ImageAsset LoadImageByHash(string hash)
    {
        var imageAssetLoaded = _imageAssets.TryGetValue(hash, out var imageAsset);

        if (imageAssetLoaded)
        {
            return imageAsset!;
        }

        throw new InvalidOperationException("Image with specified hash not found");
    }

    public IEnumerable<ImageAsset> LoadAll()
    {
        // Returns the dictionary's live value collection, so it reflects images stored later.
        // Enumerating it while StoreImage adds an entry throws.
        return _imageAssets.Values;
    }

    public bool ContainsImageByHash(string hash)
    {
        return _imageAssets.ContainsKey(hash);
    }

    public bool ContainsAnyImage()
    {
        return _imageAssets.Any();
    }
}
