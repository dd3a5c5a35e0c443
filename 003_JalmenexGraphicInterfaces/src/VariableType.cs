using System;
using Jalmenex.GraphicInterfaces.Attributes;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Типы переменных.
    /// </summary>
    [Flags]
    public enum VariableType
    {
        [System.ComponentModel.Browsable(false)]
        None = 0,
        /// <summary>
        /// The description comes from the resources by key; a missing key gives a null description.
        /// </summary>
        [LocalizableDescription("BooleanVariableTypeName")]
        Boolean = 0x01,
        [LocalizableDescription("LongVariableTypeName")]
        Integer = 0x02,
        [LocalizableDescription("FloatVariableTypeName")]
        Float = 0x04,
        [System.ComponentModel.Browsable(false)]
        Pointer = 0x08,
        [System.ComponentModel.Browsable(false)]
        Short = 0x10,
        [System.ComponentModel.Browsable(false)]
        Byte = 0x20,

        /// <summary>
        /// Numerical is 0x02 | 0x04 | 0x10 = 0x16, so Byte and Pointer fall outside it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Numerical = Integer | Float | Short,

        /// <summary>
        /// Names of the same types used by the visualization format (011), and the property value
        /// types it writes.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Bit = Boolean,
        [System.ComponentModel.Browsable(false)]
        Int16 = Short,
        [System.ComponentModel.Browsable(false)]
        I16 = Short,
        [System.ComponentModel.Browsable(false)]
        Int32 = Integer,
        [System.ComponentModel.Browsable(false)]
        I32 = Integer,
        [System.ComponentModel.Browsable(false)]
        Real = Float,
        [System.ComponentModel.Browsable(false)]
        Uint8 = Byte,
        [System.ComponentModel.Browsable(false)]
        UInt16 = 0x40,
        [System.ComponentModel.Browsable(false)]
        U16 = UInt16,
        [System.ComponentModel.Browsable(false)]
        UInt32 = 0x80,
        [System.ComponentModel.Browsable(false)]
        Bool = 0x100,
        [System.ComponentModel.Browsable(false)]
        String = 0x200,
        [System.ComponentModel.Browsable(false)]
        Text = String,
        [System.ComponentModel.Browsable(false)]
        Composite = 0x400,
    }
}
