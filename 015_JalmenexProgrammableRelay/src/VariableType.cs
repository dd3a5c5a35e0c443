using System.ComponentModel;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Value types. None, Byte, UInt, PointToObject and Boolean32 are hidden from browsing.
    /// </summary>
    public enum VariableType
    {
        [Browsable(false)]
        [Description("")]
        None = -1,

        [MyDescription("String3")]
        Boolean = 0,

        [Browsable(false)]
        Byte = 1,

        [Browsable(false)]
        UInt = 2,

        [MyDescription("String4")]
        Long = 3,

        [MyDescription("String5")]
        [BrowsableFloat]
        Float = 4,

        [MyDescription("String22")]
        [BrowsableString]
        [Browsable(false)]
        PointToObject = 5,
        
        /// <summary>
        /// Shares its description string with Boolean.
        /// </summary>
        [Browsable(false)]
        [MyDescription("String3")]
        Boolean32 = 6,

        [MyDescription("Array")]
        Array = 7,

        // Names the RS-485 validators (019) use.
        [Browsable(false)]
        Bool = 10,

        [Browsable(false)]
        Bit = 11,

        [Browsable(false)]
        Binary = 12,

        [Browsable(false)]
        Coil = 13,

        [Browsable(false)]
        Dint = 14,

        [Browsable(false)]
        Udint = 15,

        [Browsable(false)]
        DiscreteInput = 16,

        [Browsable(false)]
        InputRegister = 17,

        [Browsable(false)]
        HoldingRegister = 18,

        // Names the compiler (010) uses: Real is written as a Single, like Float.
        Real = Float,
        String = 19,
        _N = 20,

        // Names 016 (screens) uses for its element properties: the sized integers are the
        // types above under their own names; Non is "no type".
        [Browsable(false)]
        Non = None,

        [Browsable(false)]
        Int8 = Byte,

        [Browsable(false)]
        Ushort_ = UInt,

        [Browsable(false)]
        Int = Long,

        [Browsable(false)]
        Int32 = Long,

        [Browsable(false)]
        UInt32 = 36,

        [Browsable(false)]
        Object = 30,

        [Browsable(false)]
        Composite = 31,

        [Browsable(false)]
        Str_ = 32,

        [Browsable(false)]
        Line = 33,

        [Browsable(false)]
        Font = 34,

        [Browsable(false)]
        Unknown = 35
    }
}
