/*
 * Serializable position, size and settings of a slot, including which element types it accepts by
 * name.
 */
using Jalmenex.LibraryGraphDisplay.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Editors.Slot;

[Serializable]
public class Slot : ISlot
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Width { get; set; }
    public double Height { get; set; }
    public string? ImagePath { get; set; }
    public int ElementsWidth { get; set; }
    public bool IsEditable { get; set; }
    public List<string> ValidElements { get; set; }
    public int Id { get; set; }
    public string? UserFriendlyName { get; set; }

    /// <summary>
    /// The match ignores case, and the result is true only for exactly one match, so a type listed
    /// twice in ValidElements returns false.
    /// </summary>
    public bool ElementTypeValidForSlot(string type) =>
        ValidElements.Where(e => e.Equals(type,StringComparison.OrdinalIgnoreCase)).Count() == 1;
}
