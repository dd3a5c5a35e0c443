/*
 * Finds a control's first property whose name matches exactly (case-sensitive), or null if none
 * does; Variable applies this lookup to "Variable".
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
public static class ControlExtensions 
{
    public static IElementProperty? GetProperty(this IControl control, string propertyName) => 
        control.Properties.FirstOrDefault(p => p.Name == propertyName);

    public static IElementProperty? Variable(this IControl control) => control.GetProperty("Variable");
} 
