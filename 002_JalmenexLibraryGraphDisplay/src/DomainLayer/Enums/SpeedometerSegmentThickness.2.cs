/*
 * Offers speedometer segment thicknesses from zero through twenty as explicit integer values. Each
 * member carries a Description attribute holding the same number as text, so the stored value and
 * the label shown stay in step. Adding a member means giving it both a matching value and a
 * matching Description.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum SpeedometerSegmentThickness
{
    /// <summary>
    /// Zero is a member, so a zero thickness is both a selectable value and the enum's default.
    /// </summary>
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
    Thickness5 = 5,
    [Description("6")]
    Thickness6 = 6,
    [Description("7")]
    Thickness7 = 7,
    [Description("8")]
    Thickness8 = 8,
    [Description("9")]
    Thickness9 = 9,
    [Description("10")]
    Thickness10 = 10,
    [Description("11")]
    Thickness11 = 11,
    [Description("12")]
    Thickness12 = 12,
    [Description("13")]
    Thickness13 = 13,
    [Description("14")]
    Thickness14 = 14,
    [Description("15")]
    Thickness15 = 15,
    [Description("16")]
    Thickness16 = 16,
    [Description("17")]
    Thickness17 = 17,
    [Description("18")]
    Thickness18 = 18,
    [Description("19")]
    Thickness19 = 19,
    [Description("20")]
    Thickness20 = 20
}
