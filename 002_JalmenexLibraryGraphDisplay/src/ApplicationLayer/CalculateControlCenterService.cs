/*
 * Returns the centre of a box at (x, y) with halves rounded up: width 5 and height 4 from (0,0)
 * give (3,2).
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class CalculateControlCenterService : ICalculateControlCenterService
    {
        public Point Calculate(double x, double y, double width, double height)
        {
            return new Point(x + Math.Ceiling(width / 2), y + Math.Ceiling(height / 2));
        }
    }
}
