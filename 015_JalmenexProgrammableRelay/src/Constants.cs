/*
 * Holds shared sentinel values for handles and program end, the padding byte, and four zero bytes.
 */
namespace Jalmenex.ProgrammableRelay
{
    public static class Constants
    {
        public const int InvalidHandle = -1;

        public const int EndOfProgram = -1;

        public const byte PaddingByte = 0x00;

        public static readonly byte[] NullBytes = new byte[4];
    }
}
