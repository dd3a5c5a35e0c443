using System.Drawing;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    /// <summary>
    /// Compares images by size, pixel format and pixel data.
    /// </summary>
    internal sealed class ImagesComparer: IImageComparer
    {
        private readonly IImageComparer _imageDataComparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImagesComparer"/> class.
        /// </summary>
        public ImagesComparer(IImageComparer imageDataComparer)
        {
            _imageDataComparer = imageDataComparer;
        }

        /// <summary>
        /// Determines whether two images are equal.
        /// </summary>
        /// <param name="image1">The first image.</param>
        /// <param name="image2">The second image.</param>
        /// <returns><c>true</c> if the images are equal; otherwise, <c>false</c>.</returns>
        public bool ArEqual(Bitmap image1, Bitmap image2)
        {
            bool IsSameSize()
            {
                return image1.Width == image2.Width && image1.Height == image2.Height;
            }

            bool IsSamePixelFormat()
            {
                return image1.PixelFormat == image2.PixelFormat;
            }

            bool IsSameBitmapData()
            {
                return _imageDataComparer.ArEqual(image1, image2);
            }

            // Cheap checks run first. Matching size and format are what make the raw byte
            // comparison of the pixel data comparer valid.
            return IsSameSize() && IsSamePixelFormat() && IsSameBitmapData();
        }
    }
}
