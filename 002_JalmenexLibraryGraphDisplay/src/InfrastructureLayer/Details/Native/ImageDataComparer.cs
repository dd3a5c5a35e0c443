using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Native
{
    /// <summary>
    /// Compares the pixel data of two images.
    /// </summary>
    internal sealed class ImageDataComparer: IImageComparer
    {
        private const int NoDifference = 0;

        /// <summary>
        /// Compares the specified number of bytes of two memory buffers.
        /// </summary>
        /// <param name="b1">The first buffer.</param>
        /// <param name="b2">The second buffer.</param>
        /// <param name="count">The number of bytes to compare.</param>
        /// <returns>Zero if the buffers are identical.</returns>
        [DllImport("msvcrt.dll", EntryPoint = "memcmp", CallingConvention = CallingConvention.Cdecl)]
        private static extern int memcmp(IntPtr b1, IntPtr b2, long count);

        /// <summary>
        /// Determines whether the pixel data of two images is equal.
        /// </summary>
        /// <param name="image1">The first image.</param>
        /// <param name="image2">The second image.</param>
        /// <returns><c>true</c> if the images are equal; otherwise, <c>false</c>.</returns>
        public bool ArEqual(Bitmap image1, Bitmap image2)
        {
            // Bitmap does not override Equals, so this only short-circuits when both arguments are
            // the same instance.
            if (image1.Equals(image2))
            {
                return true;
            }

            // Both bitmaps are locked in their own pixel format, so the raw bytes compared below
            // are in the layout each image is stored in.
            var bmpdata1 = image1.LockBits(
                rect: new Rectangle(new Point(0, 0), image1.Size),
                flags: ImageLockMode.ReadOnly,
                format: image1.PixelFormat);

            var bmpdata2 = image2.LockBits(
                rect: new Rectangle(new Point(0, 0), image2.Size),
                flags: ImageLockMode.ReadOnly,
                format: image2.PixelFormat);

            try
            {
                var b1 = bmpdata1.Scan0;
                var b2 = bmpdata2.Scan0;
                // The byte count comes from the first image only, so a caller must ensure both
                // images have the same size and pixel format. ImagesComparer checks both before
                // calling this. Stride includes row padding, e.g. 10 pixels at 24 bpp gives a
                // stride of 32, so 10 rows compare 320 bytes.
                var count = bmpdata1.Stride * image1.Height;

                return memcmp(
                           b1: b1,
                           b2: b2,
                           count: count) == NoDifference;
            }
            finally
            {
                // Unlocking in finally releases both locks even when the comparison throws; a
                // bitmap left locked cannot be locked again.
                image1.UnlockBits(bmpdata1);
                image2.UnlockBits(bmpdata2);
            }
        }
    }
}
