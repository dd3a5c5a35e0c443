/*
 * Draws a light gray dashed rectangle (3-unit dashes and gaps) on a canvas, placed and sized from
 * the polygon view model's coordinates, width and height, and removes it on request. The one
 * Rectangle is reused for every call, so the canvas holds at most one copy.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Areas
{
    public sealed class DefaultFigureArea
    {
        private readonly Rectangle _defaultFigureArea = new()
        {
            StrokeThickness = 1,
            Stroke = Brushes.LightGray,
            StrokeDashArray = new() { 3, 3 }
        };

        private readonly PolygonViewModel _polygonViewModel;
        private readonly Canvas _canvas;

        public DefaultFigureArea(PolygonViewModel polygonViewModel, Canvas canvas)
        {
            this._polygonViewModel = polygonViewModel ?? throw new ArgumentNullException(nameof(polygonViewModel));
            this._canvas = canvas ?? throw new ArgumentNullException(nameof(canvas));
        }

        public void ShowDefaultFigureArea()
        {
            this._defaultFigureArea.Width = this._polygonViewModel.Width;
            this._defaultFigureArea.Height = this._polygonViewModel.Height;
            // The rectangle is removed before it is re-added because adding an element that is
            // already a child of the canvas throws. This lets the method be called again to
            // refresh the size and position.
            this._canvas.Children.Remove(this._defaultFigureArea);
            Canvas.SetLeft(this._defaultFigureArea, this._polygonViewModel.CoordinateX);
            Canvas.SetTop(this._defaultFigureArea, this._polygonViewModel.CoordinateY);
            this._canvas.Children.Add(this._defaultFigureArea);
        }

        public void ClearFigureFigureArea()
        {
            this._canvas.Children.Remove(this._defaultFigureArea);
        }
    }
}
