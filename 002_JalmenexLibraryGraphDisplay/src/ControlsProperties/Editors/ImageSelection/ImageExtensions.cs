/*
 * Reduces a bitmap to an 8-bit indexed image whose palette entries and pixels both pass through
 * the same per-colour quantization for a chosen bit depth. The Bitmap overload quantizes the new
 * bitmap's palette, maps each source pixel through the Color overload and stores the index of the
 * matching entry, so both steps must use the same bitDepth.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ImageSelection
{
    public static class ImageExtensions
    {
        public static ColorPalette ToGrayScale(this ColorPalette palette, uint bitDepth)
        {
            var colors = palette.Entries;
            var length = colors.Length;
            while (length-- > 0)
            {
                var color = colors[length];
                colors[length] = ToLowDepth(color, bitDepth);
            }
            return palette;
        }

        /// <summary>
        /// Quantizes one colour by depth: 8 weights each channel and snaps it to steps of 32 or 64,
        /// keeping red or green at 0 and 255 and blue at 0; 16 snaps to steps of 8, 4 and 8 and
        /// clamps 256 to 255; 24 keeps the channels; any other depth gives a gray of the weighted
        /// sum. Alpha is dropped in every case.
        /// </summary>
        public static Color ToLowDepth(this Color color, uint bitDepth)
        {
            var channel = new[] { color.R, color.G, color.B };
            switch (bitDepth)
            {
                case 8:
                    // Example R=200: 200*0.2989=59.78, divided by 32 is about 1.87, which rounds
                    // to 2 and gives 64.
                    var red = (color.R == 0 || color.R == 255)
                                ? color.R
                                : 32*(int) Math.Round(color.R*0.2989/32);
                    var green = (color.G == 0 || color.G == 255)
                                    ? color.G
                                    : 32*(int) Math.Round(color.G*0.587/32);
                    var blue = (color.B == 0)
                                   ? color.B
                                   : 64*(int) Math.Round(color.B*0.114/64);
                    if (blue > 255)
                    {
                        blue = 255;
                    }
                    return Color.FromArgb(red, green, blue);
                case 16:
                    // Example R=254: 254/8=31.75 rounds to 32, giving 256, which the check below
                    // clamps to 255.
                    red = 8*(int) Math.Round(color.R/8d);
                    green = 4*(int) Math.Round(color.G/4d);
                    blue = 8*(int) Math.Round(color.B/8d);
                    if (red == 256)
                    {
                        red = 255;
                    }
                    if (green == 256)
                    {
                        green = 255;
                    }
                    if (blue == 256)
                    {
                        blue = 255;
                    }
                    return Color.FromArgb(red, green, blue);
                case 24:
                    return Color.FromArgb(color.R, color.G, color.B);
                default:
                    var weights = new List<double> { 0.2989, 0.587, 0.114 }.ToList();
                    // Each weight finds its channel by its position in the list, which works
                    // because the three weights differ. White gives 0.9999*255, about 254.97,
                    // which rounds to 255.
                    var newChannel = weights.Sum(x => x*channel[weights.IndexOf(x)]);
                    return Color.FromArgb((int) Math.Round(newChannel), (int) Math.Round(newChannel),
                                          (int) Math.Round(newChannel));
            }
        }

        /// <summary>
        /// Returns a new 8bpp indexed bitmap of the same size; the original is cloned to 32bpp ARGB
        /// so that every source pixel reads as four bytes.
        /// </summary>
        public static Bitmap ToLowDepth(this Bitmap original, uint bitDepth)
        {
            var rect = new Rectangle(Point.Empty, original.Size);
            var newPixelFormat = PixelFormat.Format8bppIndexed;
            var newBmp = new Bitmap(rect.Width, rect.Height, newPixelFormat);
            using (var clone = original.Clone(rect, PixelFormat.Format32bppArgb))
            {
                BitmapData bmpData = newBmp.LockBits(rect, ImageLockMode.WriteOnly, newPixelFormat);
                BitmapData cloneData = clone.LockBits(rect, ImageLockMode.ReadOnly, clone.PixelFormat);
                int bufferSize1 = bmpData.Stride*bmpData.Height;
                var pixels1 = new Byte[bufferSize1];
                int bufferSize2 = cloneData.Stride*cloneData.Height;
                var pixels32 = new Byte[bufferSize2];
                Marshal.Copy(cloneData.Scan0, pixels32, 0, bufferSize2);
                clone.UnlockBits(cloneData);
                // Bitmap.Palette returns a copy, so the quantized palette takes effect only when
                // it is assigned back.
                newBmp.Palette = newBmp.Palette.ToGrayScale(bitDepth);
                var palette = newBmp.Palette.Entries.ToList();
                int height = newBmp.Height;
                while (height-- > 0)
                {
                    int width = newBmp.Width;
                    while (width-- > 0)
                    {
                        // Each buffer is indexed by its own stride, so row padding is skipped.
                        int index = height*bmpData.Stride + width;
                        // A 32bpp ARGB pixel sits in memory as blue, green, red, alpha, hence
                        // offsets 3, 2, 1 and 0 for A, R, G and B.
                        var pos = height*cloneData.Stride + 4*width;
                        var newColor = Color.FromArgb(pixels32[3 + pos], pixels32[2 + pos],
                                                      pixels32[1 + pos], pixels32[pos])
                                            .ToLowDepth(bitDepth);
                        pixels1[index] =
                            (Byte) palette.IndexOf(newColor);
                    }
                }
                Marshal.Copy(pixels1, 0, bmpData.Scan0, bufferSize1);
                newBmp.UnlockBits(bmpData);
            }
            return newBmp;
        }
    }
}
