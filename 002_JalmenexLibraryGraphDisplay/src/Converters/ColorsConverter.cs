namespace Jalmenex.LibraryGraphDisplay.Converters
{
    /// <summary>
    /// Colors are stored as ARGB in a long (0xAARRGGBB); these convert them to and from the
    /// WinForms and WPF color types.
    /// </summary>
    public static class ColorsConverter
    {
        public static System.Drawing.Color ToDrawingColor(this long color) => System.Drawing.Color.FromArgb(unchecked((int)(uint)color));

        public static System.Windows.Media.Color ToMediaColor(this long color) =>
            System.Windows.Media.Color.FromArgb((byte)(color >> 24), (byte)(color >> 16), (byte)(color >> 8), (byte)color);

        public static System.Drawing.Color ToDrawingColor(this System.Windows.Media.Color color) => color.ToLong().ToDrawingColor();

        public static System.Windows.Media.Color ToMediaColor(this System.Drawing.Color color) => color.ToLong().ToMediaColor();

        public static long ToLong(this System.Drawing.Color color) => (uint)color.ToArgb();

        public static long ToLong(this System.Windows.Media.Color color) =>
            ((long)color.A << 24) | ((long)color.R << 16) | ((long)color.G << 8) | color.B;
    }
}
