/*
 * Image width and height in pixels, plus their ratio, which is worked out once.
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
        // Uses double division, so 800 by 600 gives 1.333…. A height of 0 gives Infinity or NaN
        // rather than throwing.
        Ratio = (double)Width / (double)Height;
    }
}
