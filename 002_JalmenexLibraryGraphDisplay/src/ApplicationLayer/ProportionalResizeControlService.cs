/*
 * Resizes a control while keeping its width-to-height ratio, shrinking both sides when the derived
 * side would run past the screen edge measured from the control's coordinate.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal class ProportionalResizeControlService : IProportionalResizeControlService
    {
        /// <summary>
        /// Width stays as entered and height follows it. With ratio 2, width 400, screen height 480
        /// and Y 300, only 180 is available, below the derived 200, so height becomes 180 and width
        /// 360. The ushort casts drop fractions.
        /// </summary>
        public void ResizeProportionalWidth(BasePropertyElement width, BasePropertyElement height,
            BasePropertyElement coordinateX, BasePropertyElement coordinateY, double widthToHeightRatio,
            uint screenHeight)
        {
            uint availableHeight = screenHeight - GetUshortValue(coordinateY);
            ushort newWidth = GetUshortValue(width);
            ushort newHeight = (ushort)(newWidth / widthToHeightRatio);
            if (newHeight > availableHeight)
            {
                newHeight = (ushort)availableHeight;
                newWidth = (ushort)(newHeight * widthToHeightRatio);
            }

            width.Value = newWidth;
            height.Value = newHeight;
        }

        /// <summary>
        /// Mirror of ResizeProportionalWidth: with ratio 2, height 300, screen width 800 and X 300,
        /// the derived width 600 exceeds the available 500, giving width 500 and height 250.
        /// </summary>
        public void ResizeProportionalHeight(BasePropertyElement height, BasePropertyElement width,
            BasePropertyElement coordinateX, BasePropertyElement coordinateY, double widthToHeightRatio,
            uint screenWidth)
        {
            uint availableWidth = screenWidth - GetUshortValue(coordinateX);
            ushort newHeight = GetUshortValue(height);
            ushort newWidth = (ushort)(newHeight * widthToHeightRatio);
            if (newWidth > availableWidth)
            {
                newWidth = (ushort)availableWidth;
                newHeight = (ushort)(newWidth / widthToHeightRatio);
            }

            height.Value = newHeight;
            width.Value = newWidth;
        }

        /// <summary>
        /// Boxed long and int values are converted explicitly; any other value goes through an
        /// unboxing cast that succeeds only for a boxed ushort.
        /// </summary>
        private static ushort GetUshortValue(BasePropertyElement property)
        {
            return property.Value switch
            {
                long longValue => (ushort)longValue,
                int intValue => (ushort)intValue,
                _ => (ushort)property.Value
            };
        }
    }
}
