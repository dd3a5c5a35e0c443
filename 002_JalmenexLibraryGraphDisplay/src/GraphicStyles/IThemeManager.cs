/*
 * Adds and removes themes and exposes the theme currently in effect.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.GraphicStyles;

public interface IThemeManager
{
    void AddTheme(ITheme style);
    void RemoveTheme(ITheme style);
    ITheme CurrentTheme { get; }
}
