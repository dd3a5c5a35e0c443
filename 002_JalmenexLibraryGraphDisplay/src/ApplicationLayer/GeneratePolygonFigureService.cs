/*
 * Produces the vertices of a rectangle, triangle or rhombus that fills an area of the given width
 * and height, with the origin at the area's top-left and y growing downward.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public class GeneratePolygonFigureService
    {
        public IEnumerable<Point> GenerateFigureByPolygonType(PolygonType polygonType, double areaWidth,
            double areaHeight)
        {
            switch (polygonType)
            {
                case PolygonType.Rectangle:
                    return GenerateRectangle(areaWidth, areaHeight);

                case PolygonType.Triangle:
                    return GenerateTriangle(areaWidth, areaHeight);

                case PolygonType.Rhomb:
                    return GenerateRhomb(areaWidth, areaHeight);

                default:
                    // Thrown at call time, since only the helpers are iterators; their points are
                    // produced lazily when enumerated.
                    throw new ArgumentException(nameof(polygonType));
            }
        }

        private static IEnumerable<Point> GenerateRectangle(double areaWidth, double areaHeight)
        {
            yield return new Point(0, 0);
            yield return new Point(areaWidth, 0);
            yield return new Point(areaWidth, areaHeight);
            yield return new Point(0, areaHeight);
        }

        private static IEnumerable<Point> GenerateTriangle(double areaWidth, double areaHeight)
        {
            // The apex sits at top centre and the base along the bottom; for a 100x60 area the
            // points are (50,0), (100,60), (0,60).
            yield return new Point(areaWidth / 2, 0);
            yield return new Point(areaWidth, areaHeight);
            yield return new Point(0, areaHeight);
        }

        private static IEnumerable<Point> GenerateRhomb(double areaWidth, double areaHeight)
        {
            // The vertices are the midpoints of the four area edges, in the order top, right,
            // bottom, left.
            yield return new Point(areaWidth / 2, 0);
            yield return new Point(areaWidth, areaHeight / 2);
            yield return new Point(areaWidth / 2, areaHeight);
            yield return new Point(0, areaHeight / 2);
        }
    }
}
