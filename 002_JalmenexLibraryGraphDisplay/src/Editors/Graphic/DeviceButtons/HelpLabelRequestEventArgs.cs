/*
 * Event data that carries the help text to show and an optional button title, which may be null.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;

public class HelpLabelRequestEventArgs : EventArgs
{
    public HelpLabelRequestEventArgs(string text, string? buttonTitle)
    {
        Text = text;
        ButtonTitle = buttonTitle;
    }

    public string Text { get; }
    public string? ButtonTitle { get; }
}
