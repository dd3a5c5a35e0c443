/*
 * Draws a static polyline in the simulation. Points from the control's PointsCoordinates property
 * are shifted into the control's own coordinate space. The colour, thickness and a margin for
 * one-unit-high lines are set once in the constructor.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DomainLayer;
using GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;

/// <summary>
/// Представление для линии на симуляции.
/// </summary>
internal class LineSimulationViewModel : ControlSimulationViewModel
{
    /// <summary>
    /// With fewer points than this, LinePoints stays empty and nothing is drawn.
    /// </summary>
    private const int MinPointsCount = 2;
    private const double MinHeight = 1;
    /// <summary>
    /// Tolerance used when comparing Height with MinHeight.
    /// </summary>
    private const double Precision = 0.0001;

    public LineSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService)
        : base(control, themeManager, simulationService)
    {
        // Must be created before CalculatePointCoordinates, which adds to it.
        LinePoints = new PointCollection();
        CalculatePointCoordinates(control);
        LineColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>(nameof(Color)));
        LineThickness = GetPropertyValue<int>(nameof(LineThickness));
        // A line whose height is 1 within 0.0001 gets a 0.5 top margin; any other height gets
        // none.
        Margin = Math.Abs(Height - MinHeight) < Precision ? new Thickness(0, 0.5, 0, 0) : new Thickness(0);
    }

    /// <summary>
    /// Коллекция с координатами точек линий, которые нужно отобразить на симуляции статических линий.
    /// </summary>
    public PointCollection LinePoints { get; }

    /// <summary>
    /// Цвет линии.
    /// </summary>
    public Color LineColor { get; set; }

    /// <summary>
    /// Толщина линии.
    /// </summary>
    public int LineThickness { get; set; }

    /// <summary>
    /// Верхний и нижний отступы.
    /// </summary>
    public Thickness Margin { get; set; }

    private void CalculatePointCoordinates(VisualControlModel model)
    {
        var points = GetPropertyValue<List<DomainLayer.Point>>("PointsCoordinates");
        if (points.Count < MinPointsCount) return;

        points.ForEach(point =>
        {
            // Each point is made relative to the control's CoordinateX and CoordinateY. Example:
            // point (120, 45) on a control at (100, 40) becomes (20, 5).
            LinePoints.Add(new System.Windows.Point(point.X - model.CoordinateX, point.Y - model.CoordinateY));
        });
    }
}
