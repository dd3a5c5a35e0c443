/*
 * Stores image dimensions together with their aspect ratio, which is computed once at
 * construction.
 */
namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

internal readonly struct ImageSize
{
    public readonly int Width;
    public readonly int Height;
    public readonly double Ratio;

    public ImageSize(int width, int height)
    {
        Width = width;
        Height = height;
        // For example, 1920 by 1080 gives about 1.778. A height of 0 gives infinity, or NaN if the
        // width is also 0.
        Ratio = Width / (double) Height;
    }
}
