namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

/// <summary>
/// MultiColored = 0 and DynamicColor = 1 by position; reordering swaps their numbers.
/// </summary>
public enum IndicatorType
{
    MultiColored,
    DynamicColor
}
