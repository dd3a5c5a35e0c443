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
    }
}
