/*
 * Fits a new image height to the canvas and to the source image, keeping the image's aspect ratio.
 * CheckValue clamps the height to the space below the control's Y coordinate, caps it at the
 * source image height, and then works out the matching width. If that width would run past the
 * right edge, the height is recomputed from the remaining width. Only the height is written back,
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
    internal class ImageHeightValidator : BasePropertyValidator
    {
        /// <summary>
        /// Optional. When it is set, it is told about attempts to exceed the source image height,
        /// and when it is null no notice is sent.
        /// </summary>
        public CommunityToolkit.Mvvm.Messaging.IMessenger Messenger { get; set; }

        public ImageHeightValidator(BasePropertyValidator next) : base(next)
        {
        }

        protected override void CheckValue(ref object newHeight, IControl parent)
        {
            // Runs only for visual controls that carry image data, and any other parent leaves the
            // value unchanged.
            if (parent is not VisualControlModel model 
                || parent.GetProperty("Image") is not PropertyImageData imageDataProperty)
            {
                return;
            }

            double coordinateY = model.CoordinateY;
            uint screenWidth = VisualizationAdapter.ScreenWidth;
            uint screenHeight = VisualizationAdapter.ScreenHeight;
            double height = ToDouble(newHeight, 1, screenHeight - coordinateY);
            // These local functions read height and the model's coordinates at the moment they are
            // called.
            bool IsElementOutOfCanvasByHeight() => height + coordinateY > screenHeight;
            bool IsNewHeightBiggerThanSourceImageHeight(ushort f) => f > imageDataProperty.ImageData.ImageHeight;
            bool IsElementOutOfCanvasByWidth(double newWidth) => model.CoordinateX + newWidth > screenWidth;
            // A zero height is refused outright, before any clamping is done.
            if (height == 0)
            {
                throw new ArgumentException(Resources.UnacceptableValue);
            }
            try
            {
                newHeight = IsElementOutOfCanvasByHeight()
                    ? Convert.ToUInt16(screenHeight - coordinateY)
                    : Convert.ToUInt16(height);
                // The unboxing cast succeeds because the assignment just above always stores a
                // boxed ushort.
                if (IsNewHeightBiggerThanSourceImageHeight((ushort)newHeight))
                {
                    newHeight = Convert.ToUInt16(imageDataProperty.ImageData.ImageHeight);
                    Messenger?.Send(new ImageOversizeAttemptMessage());
                }
                double widthToHeightRatio = imageDataProperty.ImageData.WidthToHeightRatio;
                double newWidth = Math.Round(Convert.ToUInt16(newHeight) * widthToHeightRatio);
                // Example: screen 800x480, X=500, Y=100, source image 400x300, entry 350. That
                // fits below Y, is capped to 300 with a notice, and gives a width of 400. Since
                // 500+400 passes 800, the width becomes 300 and the height becomes 225.
                if (IsElementOutOfCanvasByWidth(newWidth))
                {
                    newWidth = screenWidth - model.CoordinateX;
                    newHeight = Convert.ToUInt16(newWidth / widthToHeightRatio);
                }
            }
            catch (Exception)
            {
                // Any failure inside the try block, such as a value outside ushort's range, is
                // reported with the range 1 to the space below Y, printed without decimals.
                throw new ArgumentException(string.Format(Resources.ErrorValueRange,
                    1, (screenHeight - coordinateY).ToString("F0")));
            }
        }
    }
}
