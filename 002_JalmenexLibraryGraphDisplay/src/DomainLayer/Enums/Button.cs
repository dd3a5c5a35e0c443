namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    /// <summary>
    /// The role of a device button in the simulation: confirm, or move the focus up or down.
    /// </summary>
    public enum Button
    {
        Ok,
        Up,
        Down
    }
}
