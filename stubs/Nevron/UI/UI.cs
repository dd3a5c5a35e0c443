// Stand-in for Nevron UI: shared look enums and small value types; they change nothing visible.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
    public enum BlendStyle
    {
        Default, Solid, Mixed, Horizontal, Corporate, Office2007, Office12, Office2016, Blue07, GradientLinear,
        AntiAliasWithoutCompositing, HighContrast, RotationLeft, Schedule, ColorOnly
    }

    public enum BorderStyle3D { None, Flat, Flat1, Single, Double, Raised, Raised1, Sunken, Etched }

    public enum TextRenderMode { Default, Gdi, GdiPlus }

    public enum ItemStyle { Default, ReadOnly }

    [Serializable]
    public struct NPadding
    {
        public int Left, Top, Right, Bottom;
        public NPadding(int all) : this(all, all, all, all) { }
        public NPadding(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public static implicit operator Padding(NPadding p) => new Padding(p.Left, p.Top, p.Right, p.Bottom);
    }

    public struct NTickInfo
    {
        public NTickInfo(int largeChange, int smallChange, TickStyle style) { LargeChange = largeChange; SmallChange = smallChange; Style = style; }
        public int LargeChange { get; }
        public int SmallChange { get; }
        public TickStyle Style { get; }
    }

    public class NCancelEventArgs : CancelEventArgs
    {
    }

    /// <summary>Images for message kinds, taken from the system icons.</summary>
    public static class NSystemImages
    {
        public static Image Exclamation => SystemIcons.Exclamation.ToBitmap();
    }
}
