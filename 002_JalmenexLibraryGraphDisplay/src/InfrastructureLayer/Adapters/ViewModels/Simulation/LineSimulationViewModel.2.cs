/*
 * Turns a line control's stored points into a WPF PointCollection relative to the control's own
 * position, and reads its colour and thickness once at construction. A line whose height is one
 * unit also gets a half-unit top margin.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Point = Jalmenex.LibraryGraphDisplay.DomainLayer.Point;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    class LineSimulationViewModel : ControlSimulationViewModel
    {
        private const int MinPointsCount = 2;
        private const double MinHeight = 1;
        private const double Precision = 0.0001;

        public LineSimulationViewModel(VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            // The collection must exist before CalculatePointCoordinates fills it; with fewer than
            // two stored points it stays empty.
            LinePoints = new PointCollection();
            CalculatePointCoordinates(control);

            LineColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Color"));
            LineThickness = GetPropertyValue<int>("LineThickness");
            // A height within Precision of MinHeight gets a 0.5 top margin: Height 1.00005 gives
            // Thickness(0, 0.5, 0, 0), while Height 2 gives no margin.
            Margin = Math.Abs(Height - MinHeight) < Precision ? new Thickness(0, 0.5, 0, 0) : new Thickness(0);
        }

        public PointCollection LinePoints { get; }
        public Color LineColor { get; set; }
        public int LineThickness { get; set; }
        public Thickness Margin { get; set; }

        private void CalculatePointCoordinates(VisualControlModel model)
        {
            List<Point> points = GetPropertyValue<List<Point>>("PointsCoordinates");

            if (points.Count < MinPointsCount)
            {
                return;
            }

            points.ForEach(point =>
            {
                // Each point is shifted by the control's origin, so a point at (120, 40) on a
                // control at (100, 30) becomes (20, 10).
                LinePoints.Add(
                    new System.Windows.Point(
                        point.X - model.CoordinateX,
                        point.Y - model.CoordinateY));
            });
        }
    }
}
