/*
 * Edits the alpha channel of colours packed as ARGB in the low 32 bits of a long, with alpha in
 * the top byte. The long-based methods reject values outside 0..0xFFFFFFFF with
 * InvalidOperationException, then set or clear bits 24–31 with masks.
 */
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Converters;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public class ChangeAlphaChannelService
    {
        private const long MinValue = 0x0;
        private const long MaxValue = 0xFFFFFFFF;
        private const int SizeOfThreeStepsOfBitShift = 24;
        private const int LastThreeBytesMask = 0xFFFFFF;

        internal Color ChangeAlphaChannel(long color, double opacity = 1)
        {
            if (opacity is < 0 or > 1)
            {
                throw new InvalidOperationException();
            }

            var colorBytes = ColorsConverter.ToMediaColor(color);

            // The cast truncates: alpha 255 at opacity 0.5 gives 127.5, stored as 127.
            return Color.FromArgb((byte)(colorBytes.A * opacity), colorBytes.R, colorBytes.G, colorBytes.B);
        }

        internal long ChangeAlphaChannelToMax(long colorValue)
        {
            if (colorValue is < MinValue or > MaxValue)
            {
                throw new InvalidOperationException();
            }

            if (!IsAlphaChannelOnMax(colorValue))
            {
                // 0x00112233 becomes 0xFF112233; the other three bytes are untouched.
                colorValue |= 0xFFL << SizeOfThreeStepsOfBitShift;
            }
            return colorValue;
        }

        internal long ChangeAlphaChannelToMin(long colorValue)
        {
            if (colorValue is < MinValue or > MaxValue)
            {
                throw new InvalidOperationException();
            }

            if (IsAlphaChannelNotEmpty(colorValue))
            {
                // Keeping only the low three bytes zeroes alpha: 0x80112233 becomes 0x00112233.
                colorValue &= LastThreeBytesMask;
            }

            return colorValue;
        }

        internal bool IsAlphaChannelNotEmpty(long colorValue)
        {
            // BitConverter follows the machine's byte order, so on a little-endian machine the
            // last byte is the top byte, which is alpha.
            return BitConverter.GetBytes((uint)colorValue).Last() > 0;
        }

        private static bool IsAlphaChannelOnMax(long colorValue)
        {
            return BitConverter.GetBytes((uint)colorValue).Last() == 255;
        }
    }
}
