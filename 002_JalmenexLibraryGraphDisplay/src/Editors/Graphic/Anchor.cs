using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Anchor with its dimension and location
    /// </summary>
    public readonly struct Anchor
    {
        /// <summary>
        /// The struct is readonly, so the rectangle and side are fixed once the anchor is built.
        /// </summary>
        public Anchor(Rect dimension, Sides anchorLocation)
        {
            // Rect is a value type, so later changes to the caller's rectangle do not reach this
            // anchor.
            Dimension = dimension;
            AnchorLocation = anchorLocation;
        }

        /// <summary>
        /// Dimension of the corresponding anchor
        /// </summary>
        public Rect Dimension { get; }

        /// <summary>
        /// Anchor location
        /// </summary>
        public Sides AnchorLocation { get; }
    }
}
