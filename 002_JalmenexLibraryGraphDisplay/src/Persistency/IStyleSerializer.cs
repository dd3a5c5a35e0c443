using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency;

/// <summary>
/// Writes the project's styles for saving and restores them on load.
/// </summary>
internal interface IStyleSerializer
{
    IEnumerable<PersistenceStyle> SerializeStyles();

    void InitializeStyles(IEnumerable<PersistenceStyle> styles);
}
