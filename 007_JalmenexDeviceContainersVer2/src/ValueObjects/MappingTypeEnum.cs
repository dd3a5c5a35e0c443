/*
 * Value mapping formats, where the later members are aliases that share earlier numbers. For
 * example, NumHex equals HexFormat (1), and Display goes through NormalString to Default (0).
 * Aliases therefore compare equal and cannot appear as separate switch case labels.
 */
namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    public enum MappingTypeEnum
    {
        None = -1,

        Default = 0,

        HexFormat = 1,

        BitMask = 2,

        IpAddress = 4,

        WithQuotes = 5,

        Exponent = 6,

        Enum = 7,

        /// <summary>
        /// Names the type converters use for the values above.
        /// </summary>
        NumHex = HexFormat,

        NumBin = BitMask,

        Ip4 = IpAddress,

        StringFloat = Exponent,

        NormalString = Default,

        Display = NormalString,

        ArbString = WithQuotes,

        Raw = ArbString,
    }
}
