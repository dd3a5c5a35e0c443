/*
 * Computes a Fletcher-style checksum over byte data, keeping two 16-bit running sums packed into
 * one uint, and turns a finished sum into a complement value with its bytes reordered.
 */
namespace Jalmenex.ProgrammableRelay
{
    public sealed class Fletcher32
    {
        private Fletcher32()
        {
        }

        public static uint Checksum(uint checksum, byte[] data)
        {
            return Checksum(checksum, data, 0, data.Length);
        }

        public static uint Checksum(uint checksum, byte[] data, int offset, int count)
        {
            for (var i = offset; i < count; i += 2)
            {
                var lsb = checksum & 0xFFFF;
                var msb = (checksum >> 16) & 0xFFFF;

                var tmplsb = data[i];
                // The high byte is taken as 0 when the final byte has no partner, as with an
                // odd-length array read from offset 0.
                var tmpmsb = (uint)(i - offset == count - 1 ? 0 : data[i + 1]);

                lsb += (tmpmsb << 8) | tmplsb;
                lsb &= 0xFFFF;
                msb += lsb;
                msb &= 0xFFFF;
                checksum = lsb | (msb << 16);
            }
            return checksum;
        }

        public static uint Complement(uint checksum)
        {
            // The low sum becomes the 16-bit negation of low plus high, and the high sum is kept
            // as it is.
            uint lsb = (0 - ((checksum & 0xFFFF) +
                             ((checksum >> 16) & 0xFFFF))) & 0xFFFF;

            uint msb = (checksum >> 16) & 0xFFFF;

            // From the top byte down, the result holds the low sum's low byte, its high byte, then
            // the high sum's low byte and its high byte.
            return ((lsb & 0xFF) << 24) |
                    ((lsb & 0xFF00) << 8) |
                    ((msb & 0xFF) << 8) |
                    ((msb >> 8) & 0xFF);
        }
    }
}
