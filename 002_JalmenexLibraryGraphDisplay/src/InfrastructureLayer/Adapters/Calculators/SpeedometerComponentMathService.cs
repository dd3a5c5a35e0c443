/*
 * Computes the geometry of a circular-sector gauge in WPF coordinates, where y grows downward:
 * where the circle's center sits inside a component box, how large its radius can be, how the box
 * changes when the sector angles change, and where tick lines and labels go. Input angles are
 * first shifted by DegreesOffset through NormalizeAngleRange. FindNewParametersForSector fits a
 * circle into a given size, and RecalcCircleAfterSectorAngelsChanges then shrinks the box to the
 * sector's tight bounds. The width, height and angle entry points chain these two steps, and the
 * angle path keeps the center's screen point unless the box must be clamped to the screen. Label
 * placement measures text with one shared typeface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators
{
    internal class SpeedometerComponentMathService
    {
        /// <summary>
        /// Subtracted from every input angle before cos/sin, and also the step between the axis
        /// angles tested as possible extremes, since a sector's extreme x or y lies at an end angle
        /// or at a multiple of 90 inside it.
        /// </summary>
        public const double DegreesOffset = 90;
        /// <summary>
        /// A fixed DPI scale passed to FormattedText, so label sizes are measured the same on every
        /// monitor.
        /// </summary>
        private const double TextPixelPerDip = 1.25;
        private static readonly Typeface LabelsTypeface = new(new FontFamily("../Fonts/#Roboto"),
            FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
        public (Size, Point, double) RecalcCircleAfterWidthChanges(double newWidth, double startAngle, double endAngle)
        {
            // Starts from a box twice as tall as wide, fits the circle, then shrinks the box to
            // the sector. For start 0, end 180 and width 100: box 100×200, center (0,100), radius
            // 100, final size 100×200 (the right half-circle).
            var size = new Size(newWidth, 2 * newWidth);
            (var center, var radius) = FindNewParametersForSector(size, startAngle, endAngle);
            (size, center) = RecalcCircleAfterSectorAngelsChanges(center, radius, startAngle, endAngle);
            return (size, center, radius);
        }
        public (Size, Point, double) RecalcCircleAfterHeightChanges(double newHeight, double startAngle, double endAngle)
        {
            // Mirror of the width case: a box twice as wide as tall.
            var size = new Size(2 * newHeight, newHeight);
            (var center, var radius) = FindNewParametersForSector(size, startAngle, endAngle);
            (size, center) = RecalcCircleAfterSectorAngelsChanges(center, radius, startAngle, endAngle);
            return (size, center, radius);
        }
        public (Point, double) RecalcCircleAfterResize(Size newSize, double startAngle, double endAngle)
        {
            // Only fits the circle into the given size; the size itself is not tightened.
            return FindNewParametersForSector(newSize, startAngle, endAngle);
        }
        private (Point, double) FindNewParametersForSector(Size componentSize, double startAngle, double endAngle)
        {
            var normalizedAngles = NormalizeAngleRange(startAngle, endAngle);
            var normStartAngle = normalizedAngles.Item1;
            var normEndAngle = normalizedAngles.Item2;

            var angles = new List<double> { normStartAngle, normEndAngle };
            // Adds axis angles inside the normalized range, because the extremes can lie there
            // rather than at the ends. The loop starts at 0, so only non-negative axis angles are
            // candidates. Input (300, 60) normalizes to 210..330 and adds only 270.
            for (var angle = (double)0; angle < normEndAngle; angle += DegreesOffset)
            {
                if (angle >= normStartAngle)
                {
                    angles.Add(angle);
                }
            }
            var minX = double.MaxValue;
            var minY = double.MaxValue;
            var maxX = double.MinValue;
            var maxY = double.MinValue;
            // SnapNearZero keeps cos/sin of axis angles exact; a residue like 6e-17 would flip the
            // minX >= 0 or maxX <= 0 tests below.
            foreach (var angle in angles.Select(ConvertDegreesToRadians))
            {
                //x coordination calculation
                var pointX = SnapNearZero(angle, Math.Cos);
                minX = Math.Min(minX, pointX);
                maxX = Math.Max(maxX, pointX);

                //y coordination calculation
                var pointY = SnapNearZero(angle, Math.Sin);
                minY = Math.Min(minY, pointY);
                maxY = Math.Max(maxY, pointY);
            }
            // The center goes on the left edge when no sector point lies left of it, on the right
            // edge when none lies right, otherwise the width is split in proportion to the unit
            // extents on each side. The center itself is not in the point set here.
            double centerX;
            if (minX >= 0) { centerX = 0; }
            else if (maxX <= 0) { centerX = componentSize.Width; }
            else { centerX = componentSize.Width * -minX / (maxX - minX); }
            double centerY;
            if (minY >= 0) { centerY = 0; }
            else if (maxY <= 0) { centerY = componentSize.Height; }
            else { centerY = componentSize.Height * -minY / (maxY - minY); }
            // Largest radius for which each side's unit extent fits between the center and that
            // edge; a side with no extent sets no limit.
            double radius = double.MaxValue;
            if (maxX > 0) { radius = Math.Min(radius, (componentSize.Width - centerX) / maxX); }
            if (minX < 0) { radius = Math.Min(radius, centerX / -minX); }
            if (maxY > 0) { radius = Math.Min(radius, (componentSize.Height - centerY) / maxY); }
            if (minY < 0) { radius = Math.Min(radius, centerY / -minY); }
            return (new Point(centerX, centerY), radius);
        }
        /// <summary>
        /// Takes the bounding box of the sector's points at this radius and returns the center
        /// relative to that box's top-left. Angles are used in the normalized frame, with no offset
        /// added back.
        /// </summary>
        public (Size, Point) RecalcCircleAfterSectorAngelsChanges(Point oldCenter, double radius, double beginAngle, double endAngle)
        {
            var normalizedAngles = NormalizeAngleRange(beginAngle, endAngle);
            var normStartAngle = normalizedAngles.Item1;
            var normEndAngle = normalizedAngles.Item2;

            var points = new List<Point>();
            for (var angle = (double)0; angle < normEndAngle; angle += DegreesOffset)
            {
                if (angle >= normStartAngle)
                {
                    points.Add(GetPointOnCircle(oldCenter, radius, angle));
                }
            }
            points.Add(GetPointOnCircle(oldCenter, radius, normStartAngle));
            points.Add(GetPointOnCircle(oldCenter, radius, normEndAngle));
            // The center is included because the wedge reaches it, so the box always contains the
            // center.
            points.Add(oldCenter);
            var minX = points.Min(el => el.X);
            var minY = points.Min(el => el.Y);
            var maxX = points.Max(el => el.X);
            var maxY = points.Max(el => el.Y);
            var newSize = new Size(maxX - minX, maxY - minY);
            var newCenter = (Point)(oldCenter - new Point(minX, minY));
            return (newSize, newCenter);
        }
        public (Rect, Point, double) RecalcComponentAfterAngelsChanges(Size screenSize, Point componentPosition, Point oldCenter,
            double radius, double startAngle, double endAngle)
        {
            // new component
            (var size, var newOldCenter) = RecalcCircleAfterSectorAngelsChanges(oldCenter, radius, startAngle, endAngle);

            // Moves the box so the circle's center stays at the same screen point. Old center
            // (50,50) at position (100,100) and new center (30,50) give position (120,100); the
            // screen center stays (150,150).
            var newComponentPositionX = componentPosition.X - newOldCenter.X + oldCenter.X;
            var newComponentPositionY = componentPosition.Y - newOldCenter.Y + oldCenter.Y;
            var rectabge = new Rect(new Point(newComponentPositionX, newComponentPositionY), size);

            // handle way of center out of screen
            var newRadius = radius;
            // When the box leaves the screen it is clamped, the circle refitted to the clamped
            // size and the box tightened again; the location stays at the clamped top-left, so the
            // center may move.
            if(!IsRectangleFullyOnSceen(screenSize, rectabge))
            {
                rectabge = RecaclulateRectange(screenSize, rectabge);
                (newOldCenter, newRadius) = RecalcCircleAfterResize(rectabge.Size, startAngle, endAngle);
                (size, newOldCenter) = RecalcCircleAfterSectorAngelsChanges(newOldCenter, newRadius, startAngle, endAngle);
                rectabge = new Rect(rectabge.Location, size);
            }

            return (rectabge, newOldCenter, newRadius);
        }
        public bool IsRectangleFullyOnSceen(Size screen, Rect componentRectangle)
        {
            // Edges that touch the screen boundary count as on screen.
            return componentRectangle.X >= 0 && componentRectangle.Y >= 0 &&
                componentRectangle.X + componentRectangle.Width <= screen.Width &&
                componentRectangle.Y + componentRectangle.Height <= screen.Height;
        }
        public Rect RecaclulateRectange(Size screen, Rect componentRectangle)
        {
            var x = componentRectangle.X;
            var y = componentRectangle.Y;
            var width = componentRectangle.Width;
            var height = componentRectangle.Height;
            // Size is clamped before position so the shifts below cannot push x or y negative.
            // Screen width 800, x -20, width 900: width becomes 800 and x becomes 0.
            if (width > screen.Width) { width = screen.Width; }
            if (height > screen.Height) { height = screen.Height; }
            if (x < 0) { x = 0; }
            if (x + width > screen.Width) { x = screen.Width - width; }
            if (y < 0) { y = 0; }
            if (y + height > screen.Height) { y = screen.Height - height; }
            return new Rect(x, y, width, height);
        }
        /// <summary>
        /// Returns the rim point and a point on the same ray at (1 - proportion) of the radius;
        /// radius 100 with proportion 0.2 puts the inner point at 80. The angle goes straight to
        /// cos/sin with no DegreesOffset shift.
        /// </summary>
        public (Point, Point) GetLinePointsInCircle(Point circleCenter, double radius, double angleInDegrees, double lenghtFromRadiusProportion)
        {
             var point = GetPointOnCircle(circleCenter, radius, angleInDegrees);
             var dominatorPoint = 1 - lenghtFromRadiusProportion;
             var pointInCircle = new Point(
                dominatorPoint * (point.X - circleCenter.X) + circleCenter.X,
                dominatorPoint * (point.Y - circleCenter.Y) + circleCenter.Y
             );

            return (point, pointInCircle);
        }
        public Point? GetTextPositionInCircle(Point circleCenter, double angle, double radiusForText, string text, int fontSize)
        {
            var angleInRad = ConvertDegreesToRadians(angle);
            var cosA = Math.Cos(angleInRad);
            var sinA = Math.Sin(angleInRad);
            var textSize = CalculateTextSize(fontSize, text);
            // Their sum is how far the text box reaches from its center along the ray, the
            // projection of its farthest corner. Angle 0, text 40×20, radius 100: reach 20, center
            // placed 80 out, top-left at (cx+60, cy-10).
            var xShift = textSize.Width / 2.0 * Math.Abs(cosA);
            var yShift = textSize.Height / 2.0 * Math.Abs(sinA);
            var minimalDistanceBetwenCornerCenterOfText = xShift + yShift;
            var maxDistanceFromCircleCenter = radiusForText - minimalDistanceBetwenCornerCenterOfText;

            // Null means the label is too large to fit within radiusForText at this angle.
            if (maxDistanceFromCircleCenter <= 0)
            {
                return null;
            }

            var pointX = circleCenter.X + maxDistanceFromCircleCenter * cosA;
            var pointY = circleCenter.Y + maxDistanceFromCircleCenter * sinA;
            // Converts the text center into the top-left corner expected for drawing.
            var position = new Point(pointX - textSize.Width / 2.0, pointY - textSize.Height / 2.0);
            return position;
        }
        /// <summary>
        /// Shifts both angles and adds 360 to the end when the range wraps. (300, 60) gives (210,
        /// -30), then (210, 330).
        /// </summary>
        public (double, double) NormalizeAngleRange(double fromAngle, double toAngle)
        {
            var st = fromAngle - DegreesOffset;
            var end = toAngle - DegreesOffset;
            if (st > end)
            {
                end += 360;
            }
            return (st, end);
        }
        public Point GetPointOnCircle(Point circleCenter, double radius, double angleDegrees)
        {
            var angleInRad = ConvertDegreesToRadians(angleDegrees);
            return new Point(
                circleCenter.X + radius * Math.Cos(angleInRad),
                circleCenter.Y + radius * Math.Sin(angleInRad)
            );
        }
        public double GetAngleAddition(double radius, double tickness)
        {
            // Equals asin(thickness/radius) in degrees, the angle the thickness spans at that
            // radius: radius 100, thickness 50 gives acos(86.6/100) = 30. A thickness above the
            // radius, or a zero radius, yields NaN.
            return Math.Acos(Math.Sqrt(radius * radius - tickness * tickness) / radius) * 180 / Math.PI;
        }
        private Size CalculateTextSize(int fontSize, string text)
        {
            // Measures with the shared typeface, the current culture and the fixed pixelsPerDip;
            // the brush does not affect size.
            var testBlock = new FormattedText(text, 
                System.Globalization.CultureInfo.CurrentCulture, 
                FlowDirection.LeftToRight, 
                LabelsTypeface, 
                fontSize, 
                Brushes.Black,
                new NumberSubstitution(),
                TextFormattingMode.Ideal,
                TextPixelPerDip
            );
            return new Size(testBlock.Width, testBlock.Height);
        }

        /// <summary>
        /// Applies the math function and turns results that are very close to zero into exact zero,
        /// e.g. Math.Cos(90 * Math.PI / 180) yields about 6.12E-17 instead of 0.
        /// </summary>
        internal static double SnapNearZero(double value, Func<double, double> mathFunction)
        {
            var uv = mathFunction(value);

            if (Math.Abs(uv) < 1e-12) // Math.Pow(10, -12) === 0.000000000001
            {
                uv = 0;
            }

            return uv;
        }
        private double ConvertDegreesToRadians(double angleDegrees)
        {
            return angleDegrees * Math.PI / 180.0;
        }
    }

}
