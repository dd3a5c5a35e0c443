/*
 * Offers toggle button thicknesses from one to five, with each Description attribute repeating the
 * integer value.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum ToggleButtonThickness
{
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
