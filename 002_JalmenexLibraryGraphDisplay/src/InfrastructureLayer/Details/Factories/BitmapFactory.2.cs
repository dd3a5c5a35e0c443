/*
 * Loads an image file into a new GDI+ bitmap that keeps its own copy of the pixels. CreateBitmap
 * opens the file as a stream, decodes it, and picks a pixel format with GetPixelFormat. It then
 * draws the decoded image onto a fresh bitmap of the same size, so the result does not depend on
 * the stream or the source image, which are both disposed on return.
 */
using System.Collections.Generic;
using System.IO;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Drawing = System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;

internal class BitmapFactory : IBitmapFactory
{
    private readonly List<Drawing.Imaging.PixelFormat> _supportedPixelFormats =
        new()
        {
            Drawing.Imaging.PixelFormat.Format24bppRgb,
            Drawing.Imaging.PixelFormat.Format32bppArgb,
            Drawing.Imaging.PixelFormat.Format32bppRgb,
            Drawing.Imaging.PixelFormat.Format64bppArgb
        };
    
    public Drawing.Bitmap CreateBitmap(string path)
    {
        using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
        using (var sourceImage = Drawing.Image.FromStream(fileStream))
        {
            var pixelFormat = GetPixelFormat(sourceImage);
            var destinationImage = new Drawing.Bitmap(sourceImage.Width, sourceImage.Height, pixelFormat);

            using (var graph = Drawing.Graphics.FromImage(destinationImage))
            {
                graph.DrawImage(sourceImage,
                    new Drawing.Rectangle(0, 0, destinationImage.Width, destinationImage.Height));
                
                // The bitmap is returned before the Graphics object is disposed, and the caller
                // owns it from then on.
                return destinationImage;
            }
        }
    }

    private Drawing.Imaging.PixelFormat GetPixelFormat(Drawing.Image image)
    {
        // Any format not in the list falls back to 32bpp ARGB, for example an indexed one, which
        // Graphics.FromImage cannot draw on.
        return !_supportedPixelFormats.Contains(image.PixelFormat)
            ? Drawing.Imaging.PixelFormat.Format32bppArgb
            : image.PixelFormat;
    }
}
