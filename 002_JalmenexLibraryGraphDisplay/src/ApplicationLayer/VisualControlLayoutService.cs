/*
 * Computes layout bounds for visual controls and moves or scales them. A control of type
 * PolygonModel gets bounds that also cover its polygon points. Align and Scale change the
 * control's position, and its size in Scale's case. They then update the points of any control
 * exposing a PointsCoordinates property and call NotifyCoordinatesChanged once after all points
 * have been updated.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class VisualControlLayoutService : IVisualControlLayoutService
    {
        public ControlBoundsData GetBounds(VisualControlModel control)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            // Polygon detection is by the Type string alone. All other controls use the plain
            // position-plus-size rectangle.
            if (!IsPolygon(control)) return CreateDefaultBounds(control);
            return CreatePolygonBounds(control);
        }

        public void Align(VisualControlModel control, double shiftX, double shiftY)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));

            control.CoordinateX += shiftX;
            control.CoordinateY += shiftY;

            // Align and Scale look up the points property directly instead of calling IsPolygon,
            // so any control carrying a PointsCoordinates property has its points shifted.
            // Controls without one stop after their position changes.
            var pointsProperty = GetPolygonPointsProperty(control);
            if (pointsProperty == null) return;
            foreach (var point in pointsProperty.Points)
            {
                point.X += shiftX;
                point.Y += shiftY;
            }
            // The notification is raised once, after all points have been shifted.
            pointsProperty.NotifyCoordinatesChanged();
        }

        public void Scale(VisualControlModel control, double originX, double originY, double coordinateScale, double sizeScale)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));

            // Positions are scaled away from the origin, and sizes only by sizeScale. Example:
            // originX 100, CoordinateX 150 and coordinateScale 2 give left 200. Width 40 with
            // sizeScale 2 gives 80.
            var left = originX + (control.CoordinateX - originX) * coordinateScale;
            var top = originY + (control.CoordinateY - originY) * coordinateScale;
            var width = control.Width * sizeScale;
            var height = control.Height * sizeScale;
            control.Resize(left, top, width, height);

            var pointsProperty = GetPolygonPointsProperty(control);
            if (pointsProperty == null) return;
            // Points follow the same origin-relative formula but use only coordinateScale, because
            // points have no size of their own.
            foreach (var point in pointsProperty.Points)
            {
                point.X = originX + (point.X - originX) * coordinateScale;
                point.Y = originY + (point.Y - originY) * coordinateScale;
            }
            pointsProperty.NotifyCoordinatesChanged();
        }

        private static bool IsPolygon(ControlModel control)
        {
            // The comparison is exact and case-sensitive.
            return string.Equals(control.Type, "PolygonModel", StringComparison.InvariantCulture);
        }

        private static ControlBoundsData CreateDefaultBounds(VisualControlModel control)
        {
            return new ControlBoundsData(
                control.CoordinateX,
                control.CoordinateY,
                control.CoordinateX + control.Width,
                control.CoordinateY + control.Height);
        }

        /// <summary>
        /// The bounds are the union of the control rectangle and the extent of the points. Example:
        /// a control at (10,10) sized 20x20 with a single point (5,40) gives left 5, top 10, right
        /// 30 and bottom 40.
        /// </summary>
        private static ControlBoundsData CreatePolygonBounds(VisualControlModel control)
        {
            // GetProperty is used here without a null check, so a control typed PolygonModel is
            // relied on to have this property.
            var polygonPointsProperty = control.GetProperty<PropertyPointsCoordinates>("PointsCoordinates");
            var points = polygonPointsProperty.Points;
            // The fallback is needed because Min and Max throw InvalidOperationException on an
            // empty sequence.
            if (points.Count == 0) return CreateDefaultBounds(control);

            return new ControlBoundsData(
                Math.Min(control.CoordinateX, points.Min(point => point.X)),
                Math.Min(control.CoordinateY, points.Min(point => point.Y)),
                Math.Max(control.CoordinateX + control.Width, points.Max(point => point.X)),
                Math.Max(control.CoordinateY + control.Height, points.Max(point => point.Y)));
        }

        private static PropertyPointsCoordinates GetPolygonPointsProperty(VisualControlModel control)
        {
            // The cast with as yields null both when the property is missing and when it has
            // another type, and Align and Scale treat both cases as having no points.
            return control.TryGetProperty("PointsCoordinates") as PropertyPointsCoordinates;
        }
    }
}
