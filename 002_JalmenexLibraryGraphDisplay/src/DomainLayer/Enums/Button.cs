namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

/// <summary>
/// The device's keys that the simulator passes to a control.
/// </summary>
public enum Button
{
    Up,
    Down,
    Ok
}
