/*
 * Holds a control image along with its source image's pixel width, height and width-to-height
 * ratio, all read once when the object is built.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    public class SelectedImageData
    {
        public SelectedImageData(ControlImage controlImage)
        {
            ControlImage = controlImage;
            OriginalImageHeight = controlImage.SourceImage.Height;
            OriginalImageWidth = controlImage.SourceImage.Width;
            // The cast to double avoids integer division, so 1920 by 1080 gives about 1.78; a zero
            // height gives infinity or NaN rather than an exception.
            Ratio = (double) OriginalImageWidth / OriginalImageHeight;
        }

        public ControlImage ControlImage { get; }
        public int OriginalImageHeight { get; }
        public int OriginalImageWidth { get; }
        public double Ratio { get; }
    }
}
