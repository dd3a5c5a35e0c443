/*
 * Two visual styles, Ft8xx and Other, numbered 0 and 1 by default.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Enums
{
    public enum VisualStyle
    {
        [LocalizableDescription("Ft8XX")]
        Ft8xx,

        [LocalizableDescription("Other")]
        Other
    }
}
