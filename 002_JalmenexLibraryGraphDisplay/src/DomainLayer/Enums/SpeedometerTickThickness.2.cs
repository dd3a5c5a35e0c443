/*
 * Offers tick thicknesses from zero to five; each Description holds the value as text, and zero is
 * the default member.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum SpeedometerTickThickness
{
    [Description("0")]
    Thickness0 = 0,
    [Description("1")]
    Thickness1 = 1,
    [Description("2")]
    Thickness2 = 2,
    [Description("3")]
    Thickness3 = 3,
    [Description("4")]
    Thickness4 = 4,
    [Description("5")]
    Thickness5 = 5
}
