/*
 * Offers font sizes 16, 32 and 48, each value matching its Description text.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.Fonts;

public enum DefaultFontsSizes
{
    [Description("16")]
    Size16 = 16,
    [Description("32")]
    Size32 = 32,
    [Description("48")]
    Size48 = 48
}
