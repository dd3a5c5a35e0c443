namespace Jalmenex.LibraryGraphDisplay.Converters
{
    /// <summary>
    /// Text alignment of a control as WPF lays it out.
    /// </summary>
    public static class AlignmentConverter
    {
        /// <summary>
        /// Anything but Left and Right, including values outside the enum, maps to Center; Stretch
        /// is never produced.
        /// </summary>
        public static System.Windows.HorizontalAlignment ToHorizontalAlignment(Enums.HorizontalAlignment alignment) => alignment switch
        {
            Enums.HorizontalAlignment.Left => System.Windows.HorizontalAlignment.Left,
            Enums.HorizontalAlignment.Right => System.Windows.HorizontalAlignment.Right,
            _ => System.Windows.HorizontalAlignment.Center
        };

        /// <summary>
        /// Likewise, anything but Top and Bottom maps to Center.
        /// </summary>
        public static System.Windows.VerticalAlignment ToVerticalAlignment(Enums.VerticalAlignment alignment) => alignment switch
        {
            Enums.VerticalAlignment.Top => System.Windows.VerticalAlignment.Top,
            Enums.VerticalAlignment.Bottom => System.Windows.VerticalAlignment.Bottom,
            _ => System.Windows.VerticalAlignment.Center
        };
    }
}
