// Stand-in for System.Windows.Media.Color of WPF's PresentationCore (run time under Mono only).
namespace System.Windows.Media
{
    /// <summary>
    /// An ARGB colour, one byte a channel.
    /// </summary>
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };

        public static Color FromRgb(byte r, byte g, byte b) => FromArgb(0xFF, r, g, b);
    }
}
