namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

/// <summary>
/// A control property and its full path (screen.control.property), as the host names it.
/// </summary>
internal sealed class PropertyWithFullName
{
    public PropertyWithFullName(Guid id, string fullName)
    {
        Id = id;
        FullName = fullName;
    }

    public Guid Id { get; }

    public string FullName { get; }
}
