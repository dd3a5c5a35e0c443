/*
 * Readonly value struct carrying a control's minimum width and minimum height, assigned only in
 * the constructor and shown together by the debugger display attribute.
 */
using System.Diagnostics;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    [DebuggerDisplay("MinimumWidth: {MinimumWidth} MinimumHeight: {MinimumHeight}")]
    internal readonly struct ControlMinimumSizeData
    {
        public double MinimumWidth { get; }
        public double MinimumHeight { get; }

        public ControlMinimumSizeData(double minimumWidth, double minimumHeight)
        {
            MinimumWidth = minimumWidth;
            MinimumHeight = minimumHeight;
        }
    }
}
