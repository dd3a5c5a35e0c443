/*
 * Converts a bitmap to raw 16-bit RGB565 pixel data in a flat array. The image is first drawn onto
 * a new RGB565 bitmap of the requested size. Its locked pixel rows are then copied out, any row
 * padding is removed, and the two bytes of each pixel are swapped. The result holds width × height
 * × 2 bytes in row order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public sealed class ImageConverter
    {
        public const int PixelSizeRgb565 = 2;
        private const PixelFormat DefaultPixelFormat = PixelFormat.Format16bppRgb565;

        public byte[] ConvertToRgb565(Bitmap image, int imageWidth, int imageHeight)
        {
            using var convertedImage = ConvertToDefaultPixelFormat(image, imageWidth, imageHeight);
            return GetSourceBytes(convertedImage);
        }

        private static Bitmap ConvertToDefaultPixelFormat(Bitmap originalImage, int imageWidth, int imageHeight)
        {
            // The original is drawn at its own size from the top-left corner, so any part beyond
            // the requested size is cut off.
            Bitmap convertedImage = new Bitmap(imageWidth, imageHeight, DefaultPixelFormat);
            using (Graphics graphics = Graphics.FromImage(convertedImage))
            {
                var sourceRectangle = new Rectangle(0, 0, originalImage.Width, originalImage.Height);
                var destinationRectangle = new Rectangle(0, 0, originalImage.Width, originalImage.Height);

                graphics.DrawImage(originalImage, destinationRectangle, sourceRectangle, GraphicsUnit.Pixel);
                // Only the Graphics object is disposed here; the caller owns the returned bitmap
                // and disposes it through its using declaration.
                return convertedImage;
            }
        }

        private static byte[] GetSourceBytes(Bitmap image)
        {
            var imageWidth = image.Width;
            var imageHeight = image.Height;
            var rectangle = new Rectangle(0, 0, imageWidth, imageHeight);
            var bitmapData = image.LockBits(rectangle, ImageLockMode.ReadOnly, DefaultPixelFormat);

            var stride = bitmapData.Stride;
            // A locked row can be longer than width × 2 bytes because of stride padding, so each
            // row is copied at full stride first.
            var imageDataBytes = new byte[stride * imageHeight];
            var scanSource = bitmapData.Scan0;
            for (var i = 0; i < imageHeight; i++)
            {
                Marshal.Copy(scanSource + i * stride, imageDataBytes, i * stride, stride);
            }

            // Bits are unlocked only after every row has been copied out of the locked memory.
            image.UnlockBits(bitmapData);

            var resultBytes = imageDataBytes;
            // Example: a width of 3 gives 6 pixel bytes per row; if stride is 8, two padding bytes
            // per row are dropped.
            if ((imageWidth * PixelSizeRgb565) != stride)
            {
                resultBytes = RemovePaddingBytes(imageDataBytes, imageWidth, imageHeight, stride);
            }

            // Swaps the two bytes of each pixel, so in-memory bytes 00 F8 become F8 00.
            SwapBytes(resultBytes, imageWidth * imageHeight);
            return resultBytes;
        }

        private static void SwapBytes(byte[] data, int pixelsCount)
        {
            for (var i = 0; i < pixelsCount; i++)
            {
                ref var first = ref data[i * 2];
                ref var second = ref data[i * 2 + 1];
                // Both bytes are read into locals before writing through the refs, so the second
                // write does not see the first.
                var temp = data[i * 2 + 1];
                var temp2 = data[i * 2];
                first = temp;
                second = temp2;
            }
        }

        private static byte[] RemovePaddingBytes(byte[] imageDataBytes, int width, int height, int stride)
        {
            var newStride = width * PixelSizeRgb565;
            var result = new byte[newStride * height];
            for (var i = 0; i < height; i++)
            {
                // Copies only the pixel bytes at the start of each source row and drops the
                // trailing padding.
                Array.Copy(imageDataBytes, i * stride, result, i * newStride, newStride);
            }
            return result;
        }
    }
}
