/*
 * Defines an editable visual theme: colors for the screen and for controls in normal, read-only,
 * selected, active and edit states, plus text alignment, default font size, padding, border
 * widths, a title and an integer id. Color and HorizontalAlignment are the WPF types from the
 * imported namespaces.
 */
namespace Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.GraphicInterfaces;
using System.Windows;
using System.Windows.Media;

public interface ITheme : IReadOnlyTheme
{
    Color ScreenBackgroundColor { get; set; }
    Color ControlBackgroundColor { get; set; }
    Color ControlBorderColor { get; set; }
    Color ControlSelectedBorderColor { get; set; }
    Color ControlBackgroundReadonlyColor { get; set; }
    Color ControlBorderReadonlyColor { get; set; }
    Color ControlActiveColor { get; set; }
    Color ControlItemBackgroundColor { get; set; }
    Color ControlItemReadonlyBackgroundColor { get; set; }
    Color ControlItemEditBackgroundColor { get; set; }
    Color ForegroundColor { get; set; }
    Color ControlForegroundReadonlyColor { get; set; }
    Color ControlForegroundColor { get; set; }
    Color ControlEditForegroundColor { get; set; }
    Color ControlFillColor { get; set; }
    HorizontalAlignment HorizontalTextAlignment { get; set; }
    /// <summary>
    /// Sizes and widths are plain ints; nothing in this contract ties them to DefaultFontsSizes or
    /// the thickness enums.
    /// </summary>
    int DefaultFontSize { get; set; }
    int Padding { get; set;}
    int ControlBorderWidth { get; set; }
    int ControlSelectedBorderWidth { get; set; }
    string Title { get; set; }
    int Id { get; set; }
}
