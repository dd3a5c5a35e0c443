/*
 * Receives a new screen width and height as unsigned integers.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface IUpdateScreenDimensions
{
    void UpdateScreenDimensions(uint width, uint height);
}
