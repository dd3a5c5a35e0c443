namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

/// <summary>
/// Values by position, Ellipse = 0 to Square = 3; inserting a member renumbers those after it.
/// </summary>
public enum EllipseType
{
    Ellipse,
    Circle,
    Sector,
    Square
}
