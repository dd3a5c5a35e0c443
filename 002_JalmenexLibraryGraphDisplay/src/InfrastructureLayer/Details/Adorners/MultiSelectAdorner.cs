/*
 * Draws a 1-pixel light-gray rectangle between StartPosition and EndPosition over the adorned
 * element, with no thumbs or event subscriptions, so ClearSubscriptions has nothing to undo.
 * MoveAdornerTo replaces both corners and redraws.
 */
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    internal class MultiSelectAdorner : BaseAdorner
    {
        private readonly Pen _borderPen;

        public MultiSelectAdorner(UIElement adornedElement, Point startPosition, Point endPosition) : base(adornedElement)
        {
            StartPosition = startPosition;
            EndPosition = endPosition;
            _borderPen = new Pen(Brushes.LightGray, 1);
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // Rect built from two points contains both, so corner order does not matter.
            var adornerRectangle = new Rect(StartPosition, EndPosition);
            dc.DrawRectangle(null, _borderPen, adornerRectangle);
        }

        internal override void ClearSubscriptions()
        {
           
        }

        internal override void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint)
        {
            StartPosition = topLeftPoint;
            EndPosition = bottomRightPoint;
            InvalidateVisual();
        }
    }
}
