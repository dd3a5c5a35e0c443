// Stand-in for Nevron GraphicsCore: geometry value types kept as plain data.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    public enum NGraphicsUnit { Pixel, Point, Millimeter, Inch, Document }

    public enum NMetricUnit { Millimeter, Centimeter, Inch, Point, Pixel }

    [Serializable]
    public struct NPointF
    {
        public static readonly NPointF Empty = new NPointF();
        public float X;
        public float Y;
        public NPointF(float x, float y) { X = x; Y = y; }
        public NPointF(NPointF point) { X = point.X; Y = point.Y; }
        public NPointF(PointF point) { X = point.X; Y = point.Y; }
        public NPointF(Point point) { X = point.X; Y = point.Y; }
        public void Translate(float dx, float dy) { X += dx; Y += dy; }
        public PointF ToPointF() => new PointF(X, Y);
        public static bool operator ==(NPointF a, NPointF b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(NPointF a, NPointF b) => !(a == b);
        public override bool Equals(object obj) => obj is NPointF p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 31;
        public static implicit operator PointF(NPointF p) => new PointF(p.X, p.Y);
        public static implicit operator NPointF(PointF p) => new NPointF(p.X, p.Y);
        public override string ToString() => "{" + X + ", " + Y + "}";
    }

    [Serializable]
    public struct NPoint
    {
        public int X;
        public int Y;
        public NPoint(int x, int y) { X = x; Y = y; }
        public static implicit operator NPoint(Point p) => new NPoint(p.X, p.Y);
        public static implicit operator Point(NPoint p) => new Point(p.X, p.Y);
    }

    [Serializable]
    public struct NSizeF
    {
        public float Width;
        public float Height;
        public NSizeF(float width, float height) { Width = width; Height = height; }
        public NSizeF(NSizeF size) { Width = size.Width; Height = size.Height; }
        public Size ToSize() => new Size((int)Width, (int)Height);
        public SizeF ToSizeF() => new SizeF(Width, Height);
        public static implicit operator SizeF(NSizeF s) => new SizeF(s.Width, s.Height);
        public static implicit operator NSizeF(SizeF s) => new NSizeF(s.Width, s.Height);
    }

    [Serializable]
    public struct NSize
    {
        public int Width;
        public int Height;
        public NSize(int width, int height) { Width = width; Height = height; }
        public static implicit operator Size(NSize s) => new Size(s.Width, s.Height);
    }

    [Serializable]
    public struct NRectangleF
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;
        public NRectangleF(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
        public NRectangleF(NPointF location, NSizeF size) : this(location.X, location.Y, size.Width, size.Height) { }
        public NRectangleF(RectangleF r) : this(r.X, r.Y, r.Width, r.Height) { }
        public NPointF Location { get => new NPointF(X, Y); set { X = value.X; Y = value.Y; } }
        public NSizeF Size { get => new NSizeF(Width, Height); set { Width = value.Width; Height = value.Height; } }
        public float Left => X;
        public float Top => Y;
        public float Right => X + Width;
        public float Bottom => Y + Height;
        public NPointF Center => new NPointF(X + Width / 2, Y + Height / 2);
        public NPointF LeftTop => new NPointF(X, Y);
        public NPointF RightTop => new NPointF(Right, Y);
        public NPointF LeftBottom => new NPointF(X, Bottom);
        public NPointF RightBottom => new NPointF(Right, Bottom);
        public bool Contains(NPointF p) => p.X >= X && p.X <= Right && p.Y >= Y && p.Y <= Bottom;
        public bool EqualsWithTolerance(NRectangleF r, float tolerance)
            => Math.Abs(X - r.X) <= tolerance && Math.Abs(Y - r.Y) <= tolerance && Math.Abs(Width - r.Width) <= tolerance && Math.Abs(Height - r.Height) <= tolerance;
        public bool IntersectsWith(NRectangleF r) => r.X <= Right && r.Right >= X && r.Y <= Bottom && r.Bottom >= Y;
        /// <summary>Whether the segment crosses this rectangle (sampled along its length).</summary>
        public bool IntersectsWith(NLineSegmentF s)
        {
            for (int i = 0; i <= 32; i++)
                if (Contains(new NPointF(s.Point1.X + (s.Point2.X - s.Point1.X) * i / 32, s.Point1.Y + (s.Point2.Y - s.Point1.Y) * i / 32)))
                    return true;
            return false;
        }
        public RectangleF ToRectangleF() => new RectangleF(X, Y, Width, Height);
        public Rectangle ToRectangle() => Rectangle.Round(ToRectangleF());
        public static implicit operator RectangleF(NRectangleF r) => r.ToRectangleF();
        public static implicit operator NRectangleF(RectangleF r) => new NRectangleF(r);
        public static bool operator ==(NRectangleF a, NRectangleF b) => a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(NRectangleF a, NRectangleF b) => !(a == b);
        public override bool Equals(object obj) => obj is NRectangleF r && r == this;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Width.GetHashCode() ^ Height.GetHashCode();
    }

    [Serializable]
    public struct NLineSegmentF
    {
        public NPointF Point1;
        public NPointF Point2;
        public NLineSegmentF(NPointF point1, NPointF point2) { Point1 = point1; Point2 = point2; }
    }

    /// <summary>A length in a measurement unit (pixels unless given).</summary>
    [Serializable]
    public struct NLength
    {
        public float Value;
        public NGraphicsUnit MeasurementUnit;
        public NLength(float value) { Value = value; MeasurementUnit = NGraphicsUnit.Point; }
        public NLength(float value, NGraphicsUnit unit) { Value = value; MeasurementUnit = unit; }
    }

    [Serializable]
    public struct NMargins
    {
        public float Left, Top, Right, Bottom;
        public NMargins(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }

    /// <summary>Offset of a point inside a box, in percents of its half size from the centre.</summary>
    [Serializable]
    public struct NContentAlignment
    {
        public float H;
        public float V;
        public NContentAlignment(float h, float v) { H = h; V = v; }
    }

    /// <summary>Converts sizes between metric units and device pixels at the given resolution.</summary>
    public class NMeasurementUnitConverter
    {
        private readonly float dpiX, dpiY;
        public NMeasurementUnitConverter(float dpiX, float dpiY) { this.dpiX = dpiX; this.dpiY = dpiY; }
        public float DpiX => dpiX;
        public float DpiY => dpiY;
        public NSizeF ConvertSize(NMetricUnit from, NGraphicsUnit to, SizeF size)
            => new NSizeF(ToPixels(from, size.Width, dpiX), ToPixels(from, size.Height, dpiY));
        private static float ToPixels(NMetricUnit unit, float value, float dpi)
        {
            switch (unit)
            {
                case NMetricUnit.Millimeter: return value * dpi / 25.4f;
                case NMetricUnit.Centimeter: return value * dpi / 2.54f;
                case NMetricUnit.Inch: return value * dpi;
                case NMetricUnit.Point: return value * dpi / 72f;
                default: return value;
            }
        }
    }
}
