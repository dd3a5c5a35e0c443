// Stand-in for System.Windows.Media.Colors of WPF's PresentationCore (run time under Mono only): the named
// colours 002 uses.
namespace System.Windows.Media
{
    public static class Colors
    {
        public static Color Black => Color.FromArgb(0xFF, 0, 0, 0);
        public static Color White => Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
        public static Color Transparent => Color.FromArgb(0, 0xFF, 0xFF, 0xFF);
        public static Color Red => Color.FromArgb(0xFF, 0xFF, 0, 0);
        public static Color Green => Color.FromArgb(0xFF, 0, 0x80, 0);
        public static Color Blue => Color.FromArgb(0xFF, 0, 0, 0xFF);
    }
}
