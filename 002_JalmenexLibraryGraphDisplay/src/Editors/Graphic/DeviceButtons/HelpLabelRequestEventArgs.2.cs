/*
 * Event data holding a help text and a button title, both fixed at construction.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;

public class HelpLabelRequestEventArgs : EventArgs
{
    public HelpLabelRequestEventArgs(string text, string buttonTitle)
    {
        Text = text;
        ButtonTitle = buttonTitle;
    }

    public string Text { get; }
    public string ButtonTitle { get; }
}
