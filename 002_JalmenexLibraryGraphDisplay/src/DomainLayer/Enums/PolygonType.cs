namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

/// <summary>
/// Rectangle = 0, Triangle = 1 and Rhomb = 2 by position; inserting a member renumbers those after
/// it.
/// </summary>
public enum PolygonType
{
    Rectangle,
    Triangle,
    Rhomb
}
