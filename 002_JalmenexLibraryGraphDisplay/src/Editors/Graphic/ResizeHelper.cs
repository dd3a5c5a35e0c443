/*
 * Scales rectangles about a fixed point. Each rect's center moves to relativeTo + (center −
 * relativeTo) × scale, its size is multiplied by scale, and the rect is rebuilt around the new
 * center. The small Point and Size extension methods carry this arithmetic. They treat a NaN width
 * or height as having no size, in which case the center falls back to the location and the rect
 * keeps that size.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic;

public static class ResizeHelper
{
    /// <summary>
    /// Results are computed lazily on enumeration. Example with rect (10,10,20,20), scale (2,2) and
    /// relativeTo (0,0): the center (20,20) moves to (40,40) and the size becomes 40x40, giving
    /// (20,20,40,40).
    /// </summary>
    public static IEnumerable<Rect> ResizeRects(IEnumerable<Rect> rects, Size scale, Point relativeTo, Rect totalDimension) =>
        rects.Select(rect =>
        {
            var newSize = ScaleSize(rect.Size, scale);

            var stretchedPoint = GetStretchedPoint(scale, relativeTo, rect.GetCenter());
            var rectCenter = rect.GetCenter();
            var offset = rectCenter.GetOffset(stretchedPoint);

            var newDim = rectCenter.OffsetPoint(offset).GetCenteredRect(newSize);

            // Only left and top are clamped to totalDimension, so a rect can still extend past its
            // right or bottom. Math.Round uses banker's rounding here, so 2.5 becomes 2.
            return new Rect(Math.Round(Math.Max(newDim.X, totalDimension.X)), Math.Round(Math.Max(newDim.Y, totalDimension.Y)), Math.Round(newDim.Width), Math.Round(newDim.Height));
        });

    /// <summary>
    /// Shifts the point so relativeTo is the origin, scales it per axis, then shifts it back.
    /// </summary>
    private static Point GetStretchedPoint(Size scale, Point relativeTo, Point point) =>
        point.OffsetPoint(relativeTo.InvertPoint()).ScalePoint(scale).OffsetPoint(relativeTo);

    internal static Size ScaleSize(this Size size, double scale) => new(size.Width * scale, size.Height * scale);

    internal static Size ScaleSize(this Size size, Size scale) => new(size.Width * scale.Width, size.Height * scale.Height);

    internal static Point ScalePoint(this Point point, double scale) => new(point.X * scale, point.Y * scale);

    internal static Point InvertPoint(this Point point) => point.ScalePoint(-1);

    internal static Point GetOffset(this Point from, Point to) => new(to.X - from.X, to.Y - from.Y);

    internal static Point ScalePoint(this Point point, Size scale) => new(point.X * scale.Width, point.Y * scale.Height);

    internal static Point OffsetPoint(this Point point, Point offset) => new(point.X + offset.X, point.Y + offset.Y);

    internal static Point GetCenter(this Rect rect) =>
        rect.Size.IsNotaSize()
        ? rect.Location
        : new Point((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);

    /// <summary>
    /// For a real size, the rect is built from the two corners center − half size and center + half
    /// size.
    /// </summary>
    internal static Rect GetCenteredRect(this Point center, Size size)
    {
        if (size.IsNotaSize())
        {
            return new Rect(center, size);
        }

        var halfSize = size.ScaleSize(0.5).ToPoint();

        return new Rect(
            center.OffsetPoint(halfSize.InvertPoint()),
            center.OffsetPoint(halfSize));
    }

    internal static Point ToPoint(this Size size) => new(size.Width, size.Height);

    internal static bool IsNotaSize(this Size size) => double.IsNaN(size.Width) || double.IsNaN(size.Height);
}
