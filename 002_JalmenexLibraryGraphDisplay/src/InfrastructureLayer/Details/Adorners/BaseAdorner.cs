/*
 * Abstract WPF adorner base that holds a start and end point for subclasses and makes each one
 * detach its subscriptions and move itself between two corner points.
 */
using System.Windows;
using System.Windows.Documents;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    abstract class BaseAdorner : Adorner
    {
        protected Point StartPosition;
        protected Point EndPosition;

        protected BaseAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
        }

        internal abstract void ClearSubscriptions();

        internal abstract void MoveAdornerTo(Point topLeftPoint, Point bottomRightPoint);
    }
}
