/*
 * Computes angles in degrees from 0 to 360 with the law of cosines.
 * CalculateAngleRelativeToEllipse measures a point around the centre of a bounding rectangle,
 * starting at the top middle. CalculateAngleBetweenTwoPoints measures the angle at a given centre
 * between two points. Both take the 0–180 result of Math.Acos and replace it with 360 minus that
 * value when an X comparison puts the point on the left.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal class CalculateAngleService
    {
        /// <summary>
        /// Угол точки относительно центра эллипса, отсчитываемый от верхней середины описанного прямоугольника.
        /// </summary>
        /// <param name="point">Точка относительно которой будет вычисляться угол эллипса.</param>
        /// <param name="ellipseStartPosition">Левый верхний угол описанного прямоугольника.</param>
        /// <param name="ellipseEndPosition">Правый нижний угол описанного прямоугольника.</param>
        public double CalculateAngleRelativeToEllipse(Point point, Point ellipseStartPosition, Point ellipseEndPosition)
        {
            var width = CalculateWidth(ellipseStartPosition, ellipseEndPosition);

            var height = CalculateHeight(ellipseStartPosition, ellipseEndPosition);

            var centerPoint = GetCenterPoint(ellipseStartPosition, width, height);

            // The top edge is read from startPosition.Y, so the first corner must be the upper
            // one. With Y growing downwards, angles then grow clockwise: for a rectangle
            // (0,0)–(100,100), the point (100,50) gives 90 and (0,50) gives 270.
            var zeroAnglePoint = GetZeroAnglePoint(ellipseStartPosition, width, height);

            var angle = ConvertRadiansToDegrees(CalculateTriangleAngle(point, zeroAnglePoint, centerPoint));

            // A point straight above or below the centre has the same X as the centre, so it keeps
            // 0 or 180.
            if (IsAngleGreaterThan180(point, centerPoint))
            {
                angle = 360 - angle;
            }

            return angle;
        }

        public double CalculateAngleBetweenTwoPoints(Point startPoint, Point endPoint, Point centerPoint)
        {
            bool IsAngleGreaterThen180Degrees()
            {
                // The reflex test compares the end point with the start point, not with the
                // centre.
                return endPoint.X < startPoint.X;
            }

            var line1 = CalculateLineLength(startPoint, endPoint);

            var line2 = CalculateLineLength(startPoint, centerPoint);

            var line3 = CalculateLineLength(endPoint, centerPoint);

            // This is the angle at centerPoint, opposite line1. Centre (0,0), start (0,-10) and
            // end (10,0) give sides 14.14, 10 and 10, a cosine of 0 and 90 degrees; an end of
            // (-10,0) becomes 270.
            double angle = ConvertRadiansToDegrees(Math.Acos((Math.Pow(line2, 2) + Math.Pow(line3, 2) - Math.Pow(line1, 2)) / (2 * line2 * line3)));

            if (IsAngleGreaterThen180Degrees())
            {
                angle = 360 - angle;
            }

            return angle;
        }

        private static double CalculateWidth(Point startPosition, Point endPosition)
        {
            return endPosition.X - startPosition.X;
        }

        private static double CalculateHeight(Point startPosition, Point endPosition)
        {
            return endPosition.Y - startPosition.Y;
        }

        private static Point GetCenterPoint(Point startPosition, double width, double height)
        {
            return new Point(startPosition.X + width / 2, startPosition.Y + height / 2);
        }

        private static Point GetZeroAnglePoint(Point startPosition, double width, double height)
        {
            return new Point(startPosition.X + width / 2, startPosition.Y);
        }

        private static double CalculateTriangleAngle(Point mainPoint, Point zeroAnglePoint, Point centerPoint)
        {
            var line1 = CalculateLineLength(mainPoint, zeroAnglePoint);
            var line2 = CalculateLineLength(mainPoint, centerPoint);
            var line3 = CalculateLineLength(zeroAnglePoint, centerPoint);

            // Returns the angle at centerPoint opposite line1, in radians from 0 to π. A mainPoint
            // on the centre, or a zero-height rectangle, makes a side zero and the result NaN.
            return Math.Acos((Math.Pow(line2, 2) + Math.Pow(line3, 2) - Math.Pow(line1, 2)) / (2 * line2 * line3));
        }

        /// <summary>
        /// Вычисляет длину отрезка.
        /// </summary>
        /// <param name="point1">Первая точка.</param>
        /// <param name="point2">Вторая точка.</param>
        private static double CalculateLineLength(Point point1, Point point2)
        {
            return Math.Sqrt(Math.Pow(point1.X - point2.X, 2) + Math.Pow((point1.Y - point2.Y), 2));
        }

        private static double ConvertRadiansToDegrees(double radian)
        {
            return radian * 180 / Math.PI;
        }

        private static bool IsAngleGreaterThan180(Point point, Point centerPoint)
        {
            return point.X < centerPoint.X;
        }
    }
}
