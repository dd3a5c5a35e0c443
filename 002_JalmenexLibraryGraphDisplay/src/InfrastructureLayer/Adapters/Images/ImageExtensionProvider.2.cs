/*
 * Supplies a fixed list of four image file extensions, the JPEG variants and BMP, each in lower
 * case with a leading dot.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

public sealed class ImageExtensionProvider
{
    private readonly string[] _extensions =
    {
        ".jpg", ".jpeg", ".jpe", ".bmp"
    };

    public IEnumerable<string> GetImageExtensions() => _extensions;
}
