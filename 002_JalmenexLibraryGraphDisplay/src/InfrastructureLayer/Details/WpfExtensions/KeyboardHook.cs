using System;
using System.Runtime.InteropServices;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

/// <summary>
/// Global keyboard hook: raises KeyDown and KeyUp for every key of the system, whichever window
/// has the focus (a Windows low-level keyboard hook, installed when created).
/// </summary>
public class KeyboardHook
{
    private const int WH_KEYBOARD_LL = 13;
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_KEYUP = 0x0101;
    private const int WM_SYSKEYDOWN = 0x0104;
    private const int WM_SYSKEYUP = 0x0105;

    private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

    // The delegate is kept in a field so that the collector does not free it while the hook lives.
    private readonly HookProc _hookProc;
    private readonly IntPtr _hookId;

    public KeyboardHook()
    {
        _hookProc = OnHook;
        _hookId = SetWindowsHookEx(WH_KEYBOARD_LL, _hookProc, GetModuleHandle(null), 0);
    }

    ~KeyboardHook()
    {
        UnhookWindowsHookEx(_hookId);
    }

    public event EventHandler<HookEventArgs> KeyDown;

    public event EventHandler<HookEventArgs> KeyUp;

    private IntPtr OnHook(int code, IntPtr wParam, IntPtr lParam)
    {
        if (code >= 0)
        {
            // The first field of KBDLLHOOKSTRUCT is the virtual key code.
            var keyCode = (uint)Marshal.ReadInt32(lParam);
            var message = wParam.ToInt32();
            if (message is WM_KEYDOWN or WM_SYSKEYDOWN)
                KeyDown?.Invoke(this, new HookEventArgs(keyCode));
            else if (message is WM_KEYUP or WM_SYSKEYUP)
                KeyUp?.Invoke(this, new HookEventArgs(keyCode));
        }

        return CallNextHookEx(_hookId, code, wParam, lParam);
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr SetWindowsHookEx(int idHook, HookProc proc, IntPtr module, uint threadId);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool UnhookWindowsHookEx(IntPtr hook);

    [DllImport("user32.dll")]
    private static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr GetModuleHandle(string moduleName);
}
