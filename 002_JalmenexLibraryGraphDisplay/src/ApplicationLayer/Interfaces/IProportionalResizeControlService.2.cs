/*
 * Contract for resizing a control while keeping its width-to-height ratio, working on its width,
 * height and X and Y coordinate property elements.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IProportionalResizeControlService
    {
        /// <summary>
        /// Width is the first size argument and height the second, and the screen height is
        /// supplied along with the ratio.
        /// </summary>
        void ResizeProportionalWidth(BasePropertyElement width,
                                     BasePropertyElement height,
                                     BasePropertyElement coordinateX,
                                     BasePropertyElement coordinateY,
                                     double widthToHeightRatio,
                                     uint screenHeight);

        /// <summary>
        /// Mirrors the width variant: height comes first, width second, and the screen width is
        /// passed instead.
        /// </summary>
        void ResizeProportionalHeight(BasePropertyElement height,
                                      BasePropertyElement width,
                                      BasePropertyElement coordinateX,
                                      BasePropertyElement coordinateY,
                                      double widthToHeightRatio,
                                      uint screenWidth);
    }
}
