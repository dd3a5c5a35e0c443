using TransportLevel.Converters;

namespace Jalmenex.Tests.TransportLevel
{
    public class ValueConverterTests
    {
        [Fact]
        public void UInt16IsBigEndianOnTheWireBothWays()
        {
            var bytes = Uint16ValueConverter.Instance.ConvertFrom(0x1234).ToArray();

            // High byte first: 0x1234 goes out as 0x12 then 0x34, and reading those two bytes must
            // give 0x1234 back.
            Assert.Equal(new byte[] { 0x12, 0x34 }, bytes);
            Assert.Equal((ushort)0x1234, Uint16ValueConverter.Instance.ConvertTo(bytes));
        }

        [Fact]
        public void StringUsesCodePage1251()
        {
            var bytes = StringValueConverter.Instance.ConvertFrom("Яб").ToArray();

            // The exact wire bytes are pinned, and reading them back must return the same text.
            Assert.Equal(new byte[] { 0xE1, 0xDF }, bytes);
            Assert.Equal("Яб", StringValueConverter.Instance.ConvertTo(bytes));
        }
    }
}
