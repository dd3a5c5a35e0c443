namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

/// <summary>
/// Members take values by position, Rectangle = 0 and Circle = 1; reordering renumbers them.
/// </summary>
public enum ButtonType
{
    Rectangle,
    Circle
}
