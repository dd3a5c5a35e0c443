namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

/// <summary>
/// Straight = 0 and Broken = 1 by position; reordering swaps their numbers.
/// </summary>
public enum LineType
{
    Straight,
    Broken
}
