using System;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    /// <summary>
    /// Точки дуги сектора на эллипсе, вписанном в элемент.
    /// </summary>
    public class SectorHelperService
    {
        /// <summary>
        /// The point of the ellipse inscribed in width x height at the angle in degrees, counted from
        /// the right-hand side clockwise (the screen's y axis points down); relative to the top-left corner.
        /// </summary>
        public Point GetPointOnEllipseByAngle(double angle, double width, double height)
        {
            double radians = angle * Math.PI / 180;
            return new Point(width / 2 + width / 2 * Math.Cos(radians), height / 2 + height / 2 * Math.Sin(radians));
        }
    }
}
