/*
 * Finds the axis-aligned bounding box of a rectangle rotated about its own centre. Each corner is
 * shifted so the centre becomes the origin, rotated with the standard 2D rotation formulas, and
 * shifted back. The minimum and maximum coordinates of the four results become the box corners.
 */
using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public class GenerateRotatedRectangleService
    {
        public RotatedRectangleData GenerateByAngle(Point topLeftCornerPoint, Point bottomRightCornerPoint, double angleInRadians)
        {
            // Example: corners (0,0) and (4,2) with an angle of π/2 give centre (2,1). The corner
            // offsets (-2,-1), (2,-1), (2,1), (-2,1) rotate to (1,-2), (1,2), (-1,2), (-1,-2),
            // which shifted back span x 1..3 and y -1..3.
            double centerX  = (topLeftCornerPoint.X + bottomRightCornerPoint.X) / 2;
            double centerY = (topLeftCornerPoint.Y + bottomRightCornerPoint.Y) / 2;

            //находим координаты всех 4 вершин при повороте
            var x1 = RotateByXAxis(topLeftCornerPoint.X - centerX,
                topLeftCornerPoint.Y - centerY, angleInRadians);
            var y1 = RotateByYAxis(topLeftCornerPoint.X - centerX,
                topLeftCornerPoint.Y - centerY, angleInRadians);

            // The other two corners mix the coordinates of the given pair: top-right here,
            // bottom-left below.
            var x2 = RotateByXAxis(bottomRightCornerPoint.X - centerX,
                topLeftCornerPoint.Y - centerY, angleInRadians);
            var y2 = RotateByYAxis(bottomRightCornerPoint.X - centerX,
                topLeftCornerPoint.Y - centerY, angleInRadians);

            var x3 = RotateByXAxis(bottomRightCornerPoint.X - centerX,
                bottomRightCornerPoint.Y - centerY, angleInRadians);
            var y3 = RotateByYAxis(bottomRightCornerPoint.X - centerX,
                bottomRightCornerPoint.Y - centerY, angleInRadians);

            var x4 = RotateByXAxis(topLeftCornerPoint.X - centerX,
                bottomRightCornerPoint.Y - centerY, angleInRadians);
            var y4 = RotateByYAxis(topLeftCornerPoint.X - centerX,
                bottomRightCornerPoint.Y - centerY, angleInRadians);

            //возвращаем точку центра
            x1 += centerX;
            y1 += centerY;
            x2 += centerX;
            y2 += centerY;
            x3 += centerX;
            y3 += centerY;
            x4 += centerX;
            y4 += centerY;

            // Taking min and max keeps the result ordered even when the input corners are swapped,
            // and at angle zero it matches the input rectangle's extent.
            var minX = GetMinValueFrom(x1, x2, x3, x4);
            var minY = GetMinValueFrom(y1, y2, y3, y4);
            var maxX = GetMaxValueFrom(x1, x2, x3, x4);
            var maxY = GetMaxValueFrom(y1, y2, y3, y4);

            return new RotatedRectangleData(new Point(minX, minY), new Point(maxX, maxY));
        }

        private static double RotateByXAxis(double xValue, double yValue, double angleInRadians)
        {
            // Because y points down on screen, a positive angle turns points clockwise.
            return xValue * Math.Cos(angleInRadians) - yValue * Math.Sin(angleInRadians);
        }

        private static double RotateByYAxis(double xValue, double yValue, double angleInRadians)
        {
            return xValue * Math.Sin(angleInRadians) + yValue * Math.Cos(angleInRadians);
        }

        private static double GetMaxValueFrom(double value1, double value2, double value3, double value4)
        {
            return Math.Max(Math.Max(value1, value2), Math.Max(value3, value4));
        }

        private static double GetMinValueFrom(double value1, double value2, double value3, double value4)
        {
            return Math.Min(Math.Min(value1, value2), Math.Min(value3, value4));
        }
    }
}
