namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

/// <summary>
/// Colours of a new graph's axes (ARGB).
/// </summary>
internal static class AxesColors
{
    public const long Black = 0xFF000000;
}
