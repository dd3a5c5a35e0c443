/*
 * Converts the current themes to PersistenceTheme records for saving, and rebuilds current themes
 * from such records when loading.
 */
using Jalmenex.LibraryGraphDisplay.Persistency;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.GraphicStyles;

public interface IThemeSerializer
{
    IEnumerable<PersistenceTheme> SerializeCurrentThemes();
    void InitializeCurrentThemes(IEnumerable<PersistenceTheme> themes);
}
