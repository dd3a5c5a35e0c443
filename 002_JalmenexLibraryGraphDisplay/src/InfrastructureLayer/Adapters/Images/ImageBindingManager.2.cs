/*
 * Decodes image bytes into frozen WPF BitmapImage objects and caches them by hash, so each image
 * is decoded only once. AddImage throws InvalidOperationException on a repeated hash.
 * GetImageByHash uses the dictionary indexer, so it throws KeyNotFoundException on an unknown
 * hash. Callers can check ContainsImageByHash first to avoid either exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

public sealed class ImageBindingManager
{
    private readonly Dictionary<string, BitmapImage> _images 
        = new Dictionary<string, BitmapImage>();
    
    public bool ContainsImageByHash(string imageHash)
        => _images.ContainsKey(imageHash);
    
    public BitmapImage GetImageByHash(string imageHash) 
        => _images[imageHash];
    
    public void AddImage(byte[] imageData, string imageHash)
    {
        if (_images.ContainsKey(imageHash))
        {
            throw new InvalidOperationException("Image already added");
        }

        var bitmapImageEditor = ToBitmapImage(imageData);

        _images[imageHash] = bitmapImageEditor;
    }

    private static BitmapImage ToBitmapImage(byte[] data)
    {
        using var memoryStream = new MemoryStream(data);
        var bitmapImageEditor = new BitmapImage();
        bitmapImageEditor.BeginInit();
        // OnLoad reads the whole stream during EndInit. The bitmap therefore stays valid after the
        // using statement disposes the memory stream on return.
        bitmapImageEditor.CacheOption = BitmapCacheOption.OnLoad;
        bitmapImageEditor.StreamSource = memoryStream;
        bitmapImageEditor.EndInit();
        bitmapImageEditor.Freeze();
        return bitmapImageEditor;
    }
}
