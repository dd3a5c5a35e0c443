/*
 * Computes bounds for visual controls and moves or scales them, with special handling for the
 * absolute points in a PointsCoordinates property. Bounds use the points only when the control
 * type is the polygon type. Align and Scale update the points of any control that has that
 * property. After editing the anchor and every point in place, they call NotifyCoordinatesChanged.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class VisualControlLayoutService : IVisualControlLayoutService
    {
        public ControlBoundsData GetBounds(VisualControlModel control)
        {
            if (control is null) throw new ArgumentNullException(nameof(control));
            if (!IsPolygon(control)) return CreateDefaultBounds(control);

            return CreatePolygonBounds(control);
        }

        public void Align(VisualControlModel control, double shiftX, double shiftY)
        {
            if (control is null) throw new ArgumentNullException(nameof(control));

            // The anchor and the polygon points are both absolute coordinates, so both must shift
            // by the same amount or the shape would drift away from its anchor.
            control.CoordinateX += shiftX;
            control.CoordinateY += shiftY;

            var pointsProperty = GetPolygonPointsProperty(control);

            if (pointsProperty is null) return;

            foreach (var point in pointsProperty.Points)
            {
                point.X += shiftX;
                point.Y += shiftY;
            }

            pointsProperty.NotifyCoordinatesChanged();
        }

        public void Scale(VisualControlModel control, double originX, double originY, double coordinateScale, double sizeScale)
        {
            if (control is null) throw new ArgumentNullException(nameof(control));

            // Positions scale around the origin, while width and height scale on their own. For
            // example, origin 100, X 150 and coordinate scale 2 give X 200, and width 40 with size
            // scale 0.5 gives 20.
            var scaledCoordinateX = originX + (control.CoordinateX - originX) * coordinateScale;
            var scaledCoordinateY = originY + (control.CoordinateY - originY) * coordinateScale;
            var scaledWidth = control.Width * sizeScale;
            var scaledHeight = control.Height * sizeScale;

            control.Resize(scaledCoordinateX, scaledCoordinateY, scaledWidth, scaledHeight);

            var pointsProperty = GetPolygonPointsProperty(control);

            if (pointsProperty is null) return;

            foreach (var point in pointsProperty.Points)
            {
                // Points use only the coordinate scale, the same formula as the anchor position,
                // so points and anchor move together.
                point.X = originX + (point.X - originX) * coordinateScale;
                point.Y = originY + (point.Y - originY) * coordinateScale;
            }

            pointsProperty.NotifyCoordinatesChanged();
        }

        /// <summary>
        /// The control type is compared case-sensitively using the invariant culture.
        /// </summary>
        private static bool IsPolygon(ControlModel control) =>
            string.Equals(control.Type, "PolygonModel", StringComparison.InvariantCulture);

        private static ControlBoundsData CreateDefaultBounds(VisualControlModel control) =>
            new(control.CoordinateX, control.CoordinateY, control.CoordinateX + control.Width, control.CoordinateY + control.Height);

        private static ControlBoundsData CreatePolygonBounds(VisualControlModel control)
        {
            var points = control.GetProperty<PropertyPointsCoordinates>("PointsCoordinates").Points;

            // With no points, the plain anchor rectangle is used instead of taking minimums and
            // maximums over nothing.
            if (points.Count == 0) return CreateDefaultBounds(control);

            // Bounds must include the anchor coordinates because polygon points are absolute screen coordinates.
            return new ControlBoundsData(
                Math.Min(control.CoordinateX, points.Min(point => point.X)),
                Math.Min(control.CoordinateY, points.Min(point => point.Y)),
                Math.Max(control.CoordinateX + control.Width, points.Max(point => point.X)),
                Math.Max(control.CoordinateY + control.Height, points.Max(point => point.Y)));
        }

        private static PropertyPointsCoordinates? GetPolygonPointsProperty(VisualControlModel control) =>
            control.TryGetProperty("PointsCoordinates") as PropertyPointsCoordinates;
    }
}
