namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

/// <summary>
/// A bound property and its full path (screen.control.property), as the host shows the reference.
/// </summary>
internal sealed record PropertyWithFullName(Guid Id, string FullName);
