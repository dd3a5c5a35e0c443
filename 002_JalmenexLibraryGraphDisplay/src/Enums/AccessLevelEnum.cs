/*
 * Six byte-backed access levels, from None as 0 through Fifth as 5, each tagged with its own
 * LocalizableDescription key.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Enums
{
    public enum AccessLevelEnum : byte
    {
        [LocalizableDescription("AccessLevelNone")]
        None = 0,

        [LocalizableDescription("AccessLevel1")]
        First = 1,

        [LocalizableDescription("AccessLevel2")]
        Second = 2,

        [LocalizableDescription("AccessLevel3")]
        Third = 3,

        [LocalizableDescription("AccessLevel4")]
        Fourth = 4,

        [LocalizableDescription("AccessLevel5")]
        Fifth = 5
    }
}
