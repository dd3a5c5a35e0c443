/*
 * Readonly value struct holding a control's four edge values (left, top, right and bottom),
 * assigned only in the constructor; the debugger display attribute shows all four on one line.
 */
using System.Diagnostics;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    [DebuggerDisplay("Left: {Left} Top: {Top} Right: {Right} Bottom: {Bottom}")]
    internal readonly struct ControlBoundsData
    {
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }

        public ControlBoundsData(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
