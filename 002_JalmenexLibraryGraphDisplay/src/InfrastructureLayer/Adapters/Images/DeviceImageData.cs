/*
 * Read-only carrier for one image's bytes, width, height and hash, all set once in the constructor
 * and exposed through IDeviceImage.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

internal sealed class DeviceImageData : IDeviceImage
{
    public string Hash { get; }
    public byte[] ImageData { get; }
    public int Height { get; }
    public int Width { get; }

    public DeviceImageData(byte[] imageData, int width, int height, string hash)
    {
        ImageData = imageData;
        Width = width;
        Height = height;
        Hash = hash;
    }
}
