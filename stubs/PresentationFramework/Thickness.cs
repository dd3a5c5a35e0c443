// Stand-in for System.Windows.Thickness of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows
{
    /// <summary>
    /// The widths of a frame's four sides.
    /// </summary>
    public struct Thickness
    {
        public Thickness(double uniformLength)
            : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }
}
