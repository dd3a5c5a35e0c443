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

        // Names the RS-485 interface (013) uses for the types below, hidden and described alike so
        // a name lookup by value finds the same text; Time is a type of its own.
        [Browsable(false), MyDescription("String3")] Logic = Boolean, [Browsable(false), MyDescription("String3")] Char = Boolean,
        [Browsable(false)] Short = UInt, [Browsable(false)] Int = UInt, [Browsable(false)] AnalogInput = UInt,
        [Browsable(false), MyDescription("String4")] Lng32 = Long, [Browsable(false), MyDescription("String4")] Int32 = Long,
        [Browsable(false), MyDescription("String4")] UserType3 = Long, [Browsable(false), MyDescription("String4")] AnalogOutput = Long,
        [Browsable(false), MyDescription("String5")] PhysicalFloat = Float, [Browsable(false), Description("")] Invalid = None, [Browsable(false)] Time = 21,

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
        Bool = Boolean,

        [Browsable(false)]
        Bit = 11,

        [Browsable(false)]
        Binary = 12,

        [Browsable(false)]
        Coil = 13,

        [Browsable(false)]
        Dint = Long,

        [Browsable(false)]
        Udint = UInt,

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

        // Names 016 (screens) uses for its element properties: Int8, Ushort_ and UInt32 are the types
        // above under their own names; Non is "no type".
        [Browsable(false)]
        Non = None,

        [Browsable(false)]
        Int8 = Byte,

        [Browsable(false)]
        Ushort_ = UInt,

        [Browsable(false)]
        UInt32 = Long,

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
