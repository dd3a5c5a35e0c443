/*
 * Caches decoded bitmaps by hash so each image's bytes are decoded once. Call ContainsImageByHash
 * first, because GetImageByHash throws for an unknown hash and AddImage throws for a known one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

public sealed class ImageBindingManager
{
    private readonly Dictionary<string, BitmapImage> _images = new();

    public bool ContainsImageByHash(string imageHash)
    {
        return _images.ContainsKey(imageHash);
    }

    public BitmapImage GetImageByHash(string imageHash)
    {
        return _images[imageHash];
    }

    public void AddImage(byte[] imageData, string imageHash)
    {
        if (_images.ContainsKey(imageHash))
        {
            throw new InvalidOperationException("Image already added");
        }

        var bitmapImage = ToBitmapImage(imageData);

        _images[imageHash] = bitmapImage;
    }

    private static BitmapImage ToBitmapImage(byte[] data)
    {
        using var stream = new MemoryStream(data);
        var image = new BitmapImage();
        image.BeginInit();
        // OnLoad reads the whole stream during EndInit, so the bitmap stays usable after the using
        // block disposes the memory stream. Freeze makes the bitmap read-only and usable from
        // other threads.
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.StreamSource = stream;
        image.EndInit();
        image.Freeze();
        return image;
    }
}
