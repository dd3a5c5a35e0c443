/*
 * Exposes a theme as read-only settings: colours for the screen, controls and items in normal,
 * selected, read-only and edit states, plus integer sizes, a title and an id.
 */
using System.Windows.Media;

namespace Jalmenex.GraphicInterfaces
{
    public interface ITheme
    {
        /// <summary>
        /// Colours here use the WPF System.Windows.Media.Color type, not the System.Drawing types
        /// in the packer interface.
        /// </summary>
        Color ScreenBackgroundColor { get; }

        Color ControlBackgroundColor { get; }

        Color ControlBorderColor { get; }

        Color ControlSelectedBorderColor { get; }

        Color ControlBackgroundReadonlyColor { get; }

        Color ControlBorderReadonlyColor { get; }

        Color ControlActiveColor { get; }

        Color ControlItemBackgroundColor { get; }

        Color ControlItemReadonlyBackgroundColor { get; }

        Color ControlItemEditBackgroundColor { get; }

        Color ForegroundColor { get; }

        Color ControlForegroundReadonlyColor { get; }

        Color ControlForegroundColor { get; }

        Color ControlEditForegroundColor { get; }

        int DefaultFontSize { get; }

        int Padding { get; }

        int ControlBorderWidth { get; }

        int ControlSelectedBorderWidth { get; }

        string Title { get; }

        int Id { get; }
    }
}
