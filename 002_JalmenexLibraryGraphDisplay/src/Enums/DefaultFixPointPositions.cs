/*
 * Offers zero to ten fixed point positions.
 */
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.Enums;

public enum DefaultFixPointPositions
{
    /// <summary>
    /// Members take implicit values zero through ten in declaration order, matching their
    /// Description text, so inserting or reordering members would break that match.
    /// </summary>
    [Description("0")]
    None,
    [Description("1")]
    One,
    [Description("2")]
    Two,
    [Description("3")]
    Three,
    [Description("4")]
    Four,
    [Description("5")]
    Five,
    [Description("6")]
    Six,
    [Description("7")]
    Seven,
    [Description("8")]
    Eight,
    [Description("9")]
    Nine,
    [Description("10")]
    Ten
}
