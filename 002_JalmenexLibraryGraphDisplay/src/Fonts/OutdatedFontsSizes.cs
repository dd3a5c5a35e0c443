namespace Jalmenex.LibraryGraphDisplay.Fonts;

/// <summary>
/// Font sizes that older projects may hold and that are no longer offered; each value equals the
/// size in points, as in DefaultFontsSizes.
/// </summary>
public enum OutdatedFontsSizes
{
    Size64 = 64
}
