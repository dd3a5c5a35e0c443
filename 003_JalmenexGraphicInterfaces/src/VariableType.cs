/*
 * Defines variable types as a flags enum in which each base type owns one bit, so types can be
 * combined into sets and tested with bitwise AND. Many members are aliases that reuse a base bit,
 * so names from other formats map onto the same value. Browsable(false) hides every member except
 * Boolean, Integer and Float from property browsers. Those three and their aliases carry a
 * LocalizableDescription whose resource key is looked up when the attribute is created.
 */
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
        /// <summary>
        /// Zero sets no bit, so a masked test against None is always zero; detect an unset type by
        /// equality instead.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        None = 0,
        /// <summary>
        /// The description text is read by key from the Resources class through the shared
        /// ResourceManager in LocalizableDescriptionAttribute, so a missing key gives a null
        /// description.
        /// </summary>
        [LocalizableDescription("BooleanVariableTypeName")]
        Boolean = 0x01,
        [LocalizableDescription("LongVariableTypeName")]
        Integer = 0x02,
        [LocalizableDescription("FloatVariableTypeName")]
        Float = 0x04,
        /// <summary>
        /// Pointer, Short and Byte each own a single bit and are hidden from property browsers.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Pointer = 0x08,
        [System.ComponentModel.Browsable(false)]
        Short = 0x10,
        [System.ComponentModel.Browsable(false)]
        Byte = 0x20,

        /// <summary>
        /// Mask 0x02 | 0x04 | 0x10 = 0x16: Float (0x04) &amp; 0x16 = 0x04, which is nonzero, while
        /// Byte (0x20) &amp; 0x16 = 0, so Byte, UInt16 and UInt32 fall outside this set.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Numerical = Integer | Float | Short,

        /// <summary>
        /// Names of the same types used by the visualization format (011), and the property value
        /// types it writes.
        /// </summary>
        [System.ComponentModel.Browsable(false), LocalizableDescription("BooleanVariableTypeName")]
        Bit = Boolean,
        [System.ComponentModel.Browsable(false)]
        Int16 = Short,
        [System.ComponentModel.Browsable(false)]
        I16 = Short,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")]
        Int32 = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")]
        I32 = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("FloatVariableTypeName")]
        Real = Float,
        [System.ComponentModel.Browsable(false)]
        Uint8 = Byte,
        /// <summary>
        /// UInt16 is a new bit (0x40), not an alias, so it matches neither Short nor Numerical.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        UInt16 = 0x40,
        [System.ComponentModel.Browsable(false)]
        U16 = UInt16,
        [System.ComponentModel.Browsable(false)]
        UInt32 = 0x80,
        /// <summary>
        /// Bool is its own bit (0x100), distinct from Boolean (0x01), so a test for Boolean does
        /// not match it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Bool = 0x100,
        [System.ComponentModel.Browsable(false)]
        String = 0x200,
        [System.ComponentModel.Browsable(false)]
        Text = String,
        /// <summary>
        /// Composite takes the next free bit, 0x400, after String and Text at 0x200.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Composite = 0x400,

        /// <summary>
        /// Names of the same types in the display module (002) and the program's variables.
        /// </summary>
        [System.ComponentModel.Browsable(false), LocalizableDescription("BooleanVariableTypeName")] Logic = Boolean,
        [System.ComponentModel.Browsable(false), LocalizableDescription("BooleanVariableTypeName")] Logical = Boolean,
        [System.ComponentModel.Browsable(false), LocalizableDescription("BooleanVariableTypeName")] B = Boolean,
        [System.ComponentModel.Browsable(false), LocalizableDescription("BooleanVariableTypeName")] ExternalBool = Boolean,
        /// <summary>
        /// Each Integer-style alias here equals 0x02 and reuses Integer's description key, so its
        /// Description gives the same localized text as Integer.
        /// </summary>
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] Int = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] INT = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] TypeInt32 = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] Integer32 = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] BaseInteger = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] ExternalDInt = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] Long = Integer,
        [System.ComponentModel.Browsable(false), LocalizableDescription("LongVariableTypeName")] Word = Integer,
        /// <summary>
        /// Each name in this run equals Float (0x04) and shares its description key.
        /// </summary>
        [System.ComponentModel.Browsable(false), LocalizableDescription("FloatVariableTypeName")] RealSingle = Float,
        [System.ComponentModel.Browsable(false), LocalizableDescription("FloatVariableTypeName")] TypeDouble = Float,
        [System.ComponentModel.Browsable(false), LocalizableDescription("FloatVariableTypeName")] FloatingPoint = Float,
        [System.ComponentModel.Browsable(false), LocalizableDescription("FloatVariableTypeName")] Single = Float,
        [System.ComponentModel.Browsable(false), LocalizableDescription("FloatVariableTypeName")] SqlInt64 = Float,
        [System.ComponentModel.Browsable(false), LocalizableDescription("FloatVariableTypeName")] MachineDependentType = Float,
        /// <summary>
        /// Uint and ULong follow the unsigned bits 0x40 and 0x80, not Integer.
        /// </summary>
        [System.ComponentModel.Browsable(false)] Uint = UInt16,
        [System.ComponentModel.Browsable(false)] ULong = UInt32,
        /// <summary>
        /// Analog equals the Numerical mask 0x16, so it is a combination rather than a single type.
        /// </summary>
        [System.ComponentModel.Browsable(false)] Analog = Numerical,

        /// <summary>
        /// Constant, text label, device button (ParamType_4, the string list whose rows can be added
        /// and removed, is its other name), image, user page variable, and a type that the element's
        /// variable determines.
        /// </summary>
        [System.ComponentModel.Browsable(false)] Constant = 0x800,
        /// <summary>
        /// Label, HardwareButton, Image and UserPageVariable each take one higher bit, 0x1000 to
        /// 0x8000, apart from every data type bit.
        /// </summary>
        [System.ComponentModel.Browsable(false)] Label = 0x1000,
        [System.ComponentModel.Browsable(false)] HardwareButton = 0x2000,
        [System.ComponentModel.Browsable(false)] Image = 0x4000,
        [System.ComponentModel.Browsable(false)] UserPageVariable = 0x8000,
        /// <summary>
        /// ParamType_4 equals HardwareButton (0x2000), so the two names cannot be told apart by
        /// value.
        /// </summary>
        [System.ComponentModel.Browsable(false)] ParamType_4 = HardwareButton,
        /// <summary>
        /// SelfDetermined is a separate bit, 0x20000, so it combines with the other types without
        /// overlap.
        /// </summary>
        [System.ComponentModel.Browsable(false)] SelfDetermined = 0x20000,
    }
}
