using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    /// <summary>
    /// Define base methods for adorner of figure with PointCollection
    /// of coordinates points (Polyline, Polygon).
    /// </summary>
    internal interface IPointCollectionAdorner
    {
        /// <summary>
        /// Eventual of validate dragged point coordinate.
        /// </summary>
        event EventHandler<MovePointArguments> MovePoint;

        /// <summary>
        /// Moves the adorner's point handles back onto the control's current points.
        /// </summary>
        public void SynchronizePositionWithControl();
    }
}
