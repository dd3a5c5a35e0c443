using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    /// <summary>
    /// Поворачивает точки многоугольника вокруг центра.
    /// </summary>
    public class RotatePolygonPointsService
    {
        /// <summary>
        /// The angle is in radians, clockwise on the screen (its y axis points down).
        /// </summary>
        public IEnumerable<Point> RotateByAngle(IEnumerable<Point> points, Point center, double angleInRadians)
        {
            double cos = Math.Cos(angleInRadians);
            double sin = Math.Sin(angleInRadians);
            return points.Select(point => new Point(
                center.X + (point.X - center.X) * cos - (point.Y - center.Y) * sin,
                center.Y + (point.X - center.X) * sin + (point.Y - center.Y) * cos));
        }
    }
}
