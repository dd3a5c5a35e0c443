/*
 * Fits a new image width to the canvas and to the source image, keeping the image's aspect ratio.
 * CheckValue clamps the width to the space right of the control's X coordinate, caps it at the
 * source image width, and then works out the matching height. If that height would run past the
 * bottom edge, the width is recomputed from the remaining height. Only the width is written back,
 * as a ushort. A failed conversion becomes an ArgumentException that reports the allowed range.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;
using CommunityToolkit.Mvvm.Messaging;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal class ImageWidthValidator : BasePropertyValidator
    {
        /// <summary>
        /// Optional. When it is set, it is told about attempts to exceed the source image width,
        /// and when it is null no notice is sent.
        /// </summary>
        public CommunityToolkit.Mvvm.Messaging.IMessenger Messenger { get; set; }

        public ImageWidthValidator(BasePropertyValidator next) : base(next)
        {
        }

        protected override void CheckValue(ref object newWidth, IControl parent)
        {
            // Runs only for visual controls that carry image data, and any other parent leaves the
            // value unchanged.
            if (parent is not VisualControlModel model 
                || parent.GetProperty("Image") is not PropertyImageData imageDataProperty)
            {
                return;
            }

            double coordinateX = model.CoordinateX;
            uint screenWidth = VisualizationAdapter.ScreenWidth;
            uint screenHeight = VisualizationAdapter.ScreenHeight;
            double width = ToDouble(newWidth, 1, screenWidth - coordinateX);
            // These local functions read width and the model's coordinates at the moment they are
            // called.
            bool IsElementOutOfCanvasByWidth() => width + coordinateX > screenWidth;
            bool IsNewWidthBiggerThanSourceImageWidth(ushort f) => f > imageDataProperty.ImageData.ImageWidth;
            bool IsElementOutOfCanvasByHeight(double newHeight) => model.CoordinateY + newHeight > screenHeight;
            // A zero width is refused outright, before any clamping is done.
            if (width == 0)
            {
                throw new ArgumentException(Resources.UnacceptableValue);
            }
            try
            {
                newWidth = IsElementOutOfCanvasByWidth()
                    ? Convert.ToUInt16(screenWidth - coordinateX)
                    : Convert.ToUInt16(width);
                // The unboxing cast succeeds because the assignment just above always stores a
                // boxed ushort.
                if (IsNewWidthBiggerThanSourceImageWidth((ushort)newWidth))
                {
                    newWidth = Convert.ToUInt16(imageDataProperty.ImageData.ImageWidth);
                    Messenger?.Send(new ImageOversizeAttemptMessage());
                }
                double widthToHeightRatio = imageDataProperty.ImageData.WidthToHeightRatio;
                double newHeight = Math.Round(Convert.ToUInt16(newWidth) / widthToHeightRatio);
                // Example: screen 800x480, X=600, Y=400, source image 400x300, entry 300. That is
                // clamped to 200, giving a height of 150. Since 400+150 passes 480, the height
                // becomes 80 and the width becomes 107.
                if (IsElementOutOfCanvasByHeight(newHeight))
                {
                    newHeight = screenHeight - model.CoordinateY;
                    newWidth = Convert.ToUInt16(newHeight * widthToHeightRatio);
                }
            }
            catch (Exception)
            {
                // Any failure inside the try block, such as a value outside ushort's range, is
                // reported with the range 1 to the space right of X, printed without decimals.
                throw new ArgumentException(string.Format(Resources.ErrorValueRange,
                    1, (screenWidth - coordinateX).ToString("F0")));
            }
        }
    }
}
