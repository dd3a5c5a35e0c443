namespace Jalmenex.LibraryGraphDisplay.Enums;

/// <summary>
/// The fixed colors that controls of older projects stored instead of a color code.
/// </summary>
public enum BasicControlColorStyles
{
    Red,
    Green,
    Blue,
}
