/*
 * Outlines a rotated polygon on a canvas with a light gray dashed rectangle (5-unit dashes and
 * gaps). The polygon type comes from the view model. Its points are generated for the size between
 * two points and shifted to the start point. They are then rotated about the middle of those
 * points, and their axis-aligned bounds give the rectangle's place and size. One Rectangle is
 * reused and re-added on each show. If the bounds leave the canvas, it keeps its last state.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using DomainPoint = Jalmenex.LibraryGraphDisplay.DomainLayer.Point;
using Point = System.Windows.Point;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Areas
{
    public sealed class PositionArea
    {
        private readonly Rectangle _positionArea = new()
        {
            StrokeThickness = 1,
            Stroke = Brushes.LightGray,
            StrokeDashArray = new() { 5, 5 }
        };

        private readonly PolygonViewModel _polygonViewModel;
        private readonly GeneratePolygonFigureService _generatePolygonFigureService;
        private readonly RotatePolygonPointsService _rotatePolygonPointsService;
        private readonly Canvas _canvas;

        public PositionArea(PolygonViewModel polygonViewModel, GeneratePolygonFigureService generatePolygonFigureService, RotatePolygonPointsService rotatePolygonPointsService, Canvas canvas)
        {
            this._polygonViewModel = polygonViewModel ?? throw new ArgumentNullException(nameof(polygonViewModel));
            this._generatePolygonFigureService = generatePolygonFigureService ?? throw new ArgumentNullException(nameof(generatePolygonFigureService));
            this._rotatePolygonPointsService = rotatePolygonPointsService ?? throw new ArgumentNullException(nameof(rotatePolygonPointsService));
            this._canvas = canvas ?? throw new ArgumentNullException(nameof(canvas));
        }

        public void ShowPositionArea(Point startPosition, Point endPosition, double angleInDegrees)
        {
            // Width and height are end minus start, so they are negative when the end lies left of
            // or above the start. For example, start (10,20) and end (50,60) give a 40 by 40
            // figure whose points are shifted by (10,20).
            var pointsInRelation = this._generatePolygonFigureService.GenerateFigureByPolygonType(this._polygonViewModel.PolygonType, endPosition.X - startPosition.X, endPosition.Y - startPosition.Y)
                .Select(point => new DomainPoint(point.X + startPosition.X, point.Y + startPosition.Y));
            // The rotation centre is the midpoint of start and end, (30,40) in that example.
            // Degrees are converted to radians, so 90 becomes π/2.
            var polygonFigurePoints = this._rotatePolygonPointsService.RotateByAngle(pointsInRelation, new DomainPoint((startPosition.X + endPosition.X) / 2, (startPosition.Y + endPosition.Y) / 2), angleInDegrees * Math.PI / 180);
            // Materialising once lets the four Min/Max scans read one list. If no points come
            // back, Min throws InvalidOperationException.
            var polygonFigurePointsList = polygonFigurePoints.ToList();
            var minX = polygonFigurePointsList.Min(point => point.X);
            var minY = polygonFigurePointsList.Min(point => point.Y);
            var maxX = polygonFigurePointsList.Max(point => point.X);
            var maxY = polygonFigurePointsList.Max(point => point.Y);

            // Crossing any canvas edge returns early, leaving the rectangle where it was or not
            // shown. If the canvas Width or Height is unset (NaN), the comparisons with it are
            // false, so only the checks against zero can reject.
            if (this.IsOutsideCanvas(new(new(minX, minY), new(maxX, maxY))))
            {
                return;
            }

            this._positionArea.Width = Math.Abs(maxX - minX);
            this._positionArea.Height = Math.Abs(maxY - minY);
            // Removing first avoids the exception that adding an existing child of the canvas
            // would raise.
            this._canvas.Children.Remove(this._positionArea);
            Canvas.SetLeft(this._positionArea, minX);
            Canvas.SetTop(this._positionArea, minY);
            this._canvas.Children.Add(this._positionArea);
        }

        public void ClearPositionArea()
        {
            this._canvas.Children.Remove(this._positionArea);
        }

        /// <summary>
        /// The canvas's declared Width and Height are used here, not its ActualWidth and
        /// ActualHeight.
        /// </summary>
        private bool IsOutsideCanvas(RotatedRectangleData rotatedRectangle) =>
            rotatedRectangle.TopLeftCornerPoint.X < 0 ||
            rotatedRectangle.TopLeftCornerPoint.Y < 0 ||
            rotatedRectangle.BottomRightCornerPoint.X > this._canvas.Width ||
            rotatedRectangle.BottomRightCornerPoint.Y > this._canvas.Height;
    }
}
