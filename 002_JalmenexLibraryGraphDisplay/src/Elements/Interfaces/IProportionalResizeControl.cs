/*
 * Exposes a figure's position, current size, minimum and maximum bounds and width-to-height ratio,
 * plus ResizeFigure, which takes new x, y, width and height in one call.
 */
namespace Jalmenex.LibraryGraphDisplay.Elements.Interfaces
{
    public interface IProportionalResizeControl
    {
        double MinWidth { get; }

        double MinHeight { get; }

        double Width { get; }

        double Height { get; }

        /// <summary>
        /// The maxima are unsigned integers while every other size here is a double.
        /// </summary>
        uint MaxWidth { get; }

        uint MaxHeight { get; }

        double CoordinateX { get; }

        double CoordinateY { get; }

        double WidthToHeightRatio { get; }

        void ResizeFigure(double x, double y, double width, double height);
    }
}
