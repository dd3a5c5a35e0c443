/*
 * Sets position and size together, or horizontal position and width alone.
 */
namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    public interface IResizable
    {
        void Resize(double coordinateX, double coordinateY, uint height, uint width);

        void ResizeWidth(double coordinateX, uint width);
    }
}
