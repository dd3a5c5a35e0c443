/*
 * Event data built from a Win32 virtual key code, converted to a WPF Key, plus Alt, Control and
 * Shift flags.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class HookEventArgs : EventArgs
{
    public Key Key { get; }

    public bool Alt { get; }

    public bool Control { get; }

    public bool Shift { get; }

    public HookEventArgs(uint keyCode)
    {
        Key = KeyInterop.KeyFromVirtualKey((int)keyCode);
        // Modifier flags come from the keyboard state at the moment these args are created, not
        // from the key event itself.
        Alt = (System.Windows.Forms.Control.ModifierKeys & Keys.Alt) != 0;
        Control = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0;
        Shift = (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0;
    }
}
