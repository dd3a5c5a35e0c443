/*
 * Opens an image file, decodes it and redraws it onto a new Bitmap of the same size. The source
 * pixel format is kept only when it is one of the four listed ones; otherwise 32bpp ARGB is used.
 * The file stream and the decoded image are disposed before returning, so the caller owns only the
 * new bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    /// <summary>
    /// Фабрика, создающая растровое изображение <see cref="Bitmap"/>.
    /// </summary>
    internal class BitmapFactory : IBitmapFactory
    {
        /// <summary>
        /// These formats are copied as they are. Any other format, such as an indexed palette
        /// format, is replaced in GetPixelFormat, because Graphics.FromImage cannot draw onto
        /// indexed formats.
        /// </summary>
        private readonly List<PixelFormat> _supportedPixelFormats = new List<PixelFormat>
        {
            PixelFormat.Format24bppRgb,
            PixelFormat.Format32bppArgb,
            PixelFormat.Format32bppRgb,
            PixelFormat.Format64bppArgb
        };

        /// <summary>
        /// Создает растровое изображение <see cref="Bitmap"/> по заданному пути.
        /// </summary>
        /// <param name="path">Путь к файлу с изображением.</param>
        /// <exception cref="ArgumentNullException">Возникает, если path равен <see langword="null"/>.</exception>
        public Bitmap CreateBitmap(string path)
        {
            // A null path makes the FileStream constructor throw ArgumentNullException, which is
            // the exception the summary documents.
            using var readFileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            using var image = Image.FromStream(readFileStream);
            var pixelFormat = GetPixelFormat(image);
            var bitmap = new Bitmap(image.Width, image.Height, pixelFormat);
            using var bitmapGraphic = Graphics.FromImage(bitmap);
            // The target rectangle stretches the source to exactly the bitmap's pixel size, so the
            // image's resolution setting cannot scale the drawing.
            bitmapGraphic.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        private PixelFormat GetPixelFormat(Image image)
        {
            return !_supportedPixelFormats.Contains(image.PixelFormat) ? PixelFormat.Format32bppArgb : image.PixelFormat;
        }
    }
}
