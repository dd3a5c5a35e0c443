/*
 * Immutable pair of WPF points for a rectangle's top-left and bottom-right corners, both fixed by
 * the constructor; the sealed type holds no other logic.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    public sealed class RotatedRectangleData
    {
        public System.Windows.Point TopLeftCornerPoint { get; }
        public System.Windows.Point BottomRightCornerPoint { get; }

        public RotatedRectangleData(
            System.Windows.Point topLeftCornerPoint,
            System.Windows.Point bottomRightCornerPoint)
        {
            this.TopLeftCornerPoint = topLeftCornerPoint;
            this.BottomRightCornerPoint = bottomRightCornerPoint;
        }
    }
}
