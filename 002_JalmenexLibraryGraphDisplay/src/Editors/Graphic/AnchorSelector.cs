using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Finds the guide lines a dragged block snaps to: a side or centre line of another control that
    /// lies near the same side or centre line of the block. The nearest comes first; each anchor's
    /// rectangle is the guide line across both controls.
    /// </summary>
    internal static class AnchorSelector
    {
        /// <summary>
        /// How near, in canvas units, two lines must be to snap.
        /// </summary>
        private const double SnapDistance = 5;

        public static IEnumerable<Anchor> SelectXAxisAnchors(IEnumerable<Rect> others, Rect dragged) =>
            others.SelectMany(other => new[]
                {
                    (side: Sides.Left, line: other.Left, distance: Math.Abs(other.Left - dragged.Left)),
                    (side: Sides.Right, line: other.Right, distance: Math.Abs(other.Right - dragged.Right)),
                    (side: Sides.Center, line: other.Left + other.Width / 2, distance: Math.Abs(other.Left + other.Width / 2 - dragged.Left - dragged.Width / 2)),
                }
                .Where(candidate => candidate.distance <= SnapDistance)
                .Select(candidate => (candidate.distance, anchor: new Anchor(
                    new Rect(candidate.line, Math.Min(other.Top, dragged.Top), 0, Math.Max(other.Bottom, dragged.Bottom) - Math.Min(other.Top, dragged.Top)),
                    candidate.side))))
            .OrderBy(candidate => candidate.distance)
            .Select(candidate => candidate.anchor);

        public static IEnumerable<Anchor> SelectYAxisAnchors(IEnumerable<Rect> others, Rect dragged) =>
            others.SelectMany(other => new[]
                {
                    (side: Sides.Top, line: other.Top, distance: Math.Abs(other.Top - dragged.Top)),
                    (side: Sides.Bottom, line: other.Bottom, distance: Math.Abs(other.Bottom - dragged.Bottom)),
                    (side: Sides.Middle, line: other.Top + other.Height / 2, distance: Math.Abs(other.Top + other.Height / 2 - dragged.Top - dragged.Height / 2)),
                }
                .Where(candidate => candidate.distance <= SnapDistance)
                .Select(candidate => (candidate.distance, anchor: new Anchor(
                    new Rect(Math.Min(other.Left, dragged.Left), candidate.line, Math.Max(other.Right, dragged.Right) - Math.Min(other.Left, dragged.Left), 0),
                    candidate.side))))
            .OrderBy(candidate => candidate.distance)
            .Select(candidate => candidate.anchor);
    }
}
