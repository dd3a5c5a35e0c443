/*
 * Holds image bytes with their pixel width, height and a hash string as a read-only IDeviceImage.
 * The constructor stores each argument as given, without checks.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

internal sealed class DeviceImageData : IDeviceImage
{
    public DeviceImageData
    (
        byte[] imageData,
        int width, 
        int height, 
        string hash
    )
    {
        ImageData = imageData;
        Width = width;
        Height = height;
        Hash = hash;
    }
    
    public byte[] ImageData { get; }
    
    public int Width { get; }
    
    public int Height { get; }
    
    public string Hash { get; }
}
