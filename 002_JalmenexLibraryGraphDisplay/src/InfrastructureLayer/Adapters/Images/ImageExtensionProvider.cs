/*
 * Returns a fixed list of JPEG and BMP file extensions, handing out the same array on every call.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

public sealed class ImageExtensionProvider
{
    private readonly string[] _extensions = { ".jpg", ".jpeg", ".jpe", ".bmp" };

    public IEnumerable<string> GetImageExtensions()
    {
        return _extensions;
    }
}
