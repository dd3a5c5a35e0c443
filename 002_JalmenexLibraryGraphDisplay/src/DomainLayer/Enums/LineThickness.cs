namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

/// <summary>
/// Each value is the thickness in pixels.
/// </summary>
public enum LineThickness
{

    Thickness1 = 1,
    Thickness2 = 2,
    Thickness3 = 3,
    Thickness4 = 4,
    Thickness5 = 5
}
