/*
 * Resizes a control while keeping its width-to-height ratio. One call handles a width change and
 * one handles a height change. Each also takes the coordinate properties and the screen dimension
 * on the other axis.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IProportionalResizeControlService
    {
        void ResizeProportionalWidth(
            BasePropertyElement width,
            BasePropertyElement height,
            BasePropertyElement coordinateX,
            BasePropertyElement coordinateY,
            double widthToHeightRatio,
            uint screenHeight);

        void ResizeProportionalHeight(
            BasePropertyElement height,
            BasePropertyElement width,
            BasePropertyElement coordinateX,
            BasePropertyElement coordinateY,
            double widthToHeightRatio,
            uint screenWidth);
    }
}
