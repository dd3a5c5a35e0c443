/*
 * Offers focus border thicknesses from one to five, each member's Description attribute repeating
 * its integer value as text.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum FocusBorderThickness
{
    [Description("1")]
    Thickness = 1,
    [Description("2")]
    Thickness2 = 2,
    [Description("3")]
    Thickness3 = 3,
    [Description("4")]
    Thickness4 = 4,
    [Description("5")]
    Thickness5 = 5,
}
