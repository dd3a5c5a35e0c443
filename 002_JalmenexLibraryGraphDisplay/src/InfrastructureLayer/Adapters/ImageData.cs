using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

/// <summary>
/// The value of an image property: the picture is kept in the image repository under its hash,
/// with the path it was loaded from and its original size.
/// </summary>
[Serializable]
public sealed class ImageData
{
    public string? ImagePath { get; set; }

    public string? ImageHash { get; set; }

    public int ImageWidth { get; set; }

    public int ImageHeight { get; set; }

    /// <summary>
    /// 1 while the height is not known.
    /// </summary>
    public double WidthToHeightRatio => ImageHeight == 0 ? 1 : (double)ImageWidth / ImageHeight;
}
