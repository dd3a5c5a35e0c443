/*
 * Exposes an element's position and size as doubles and its screen dimensions as read-only
 * unsigned ints.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface ISizable
{
    double CoordinateX { get; set; }
    double CoordinateY { get; set; }
    double Height { get; set; }
    double Width { get; set; }
    uint ScreenWidth { get; }
    uint ScreenHeight { get; }
}
