/*
 * Shows a polygon shape in the simulation. Its rotation, outline and two fill colors are read from
 * stored properties, and its vertices are generated once from the polygon type scaled to the
 * control's Width and Height. One bound variable switches the fill between the on and off colors.
 * Focus swaps the outline thickness and color between the stored values and the theme's
 * selected-border values. Whether the shape can be selected is decided once by the injected
 * specification.
 */
using System.Windows;
using System.Windows.Media;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class PolygonSimulationViewModel : ControlSimulationViewModel, ISelectableControl
{
    /// <summary>
    /// Only the first of the property's variable ids is kept; updates for any other id leave the
    /// fill unchanged.
    /// </summary>
    private readonly Guid _valueVariable;
    private readonly Color _turnedOnColor;
    private readonly Color _turnedOffColor;
    private bool _isFocused;
    private Color _fillColor;

    public PolygonSimulationViewModel(VisualControlModel control,
        IReadOnlyThemeManager themeManager, ISimulationService simulationService,
        ISpecification<VisualControlModel> canBeSelectedSpecification) :
        base(control, themeManager, simulationService)
    {
        var variable = control.GetProperty<PropertyVariable>("Variable");
        var polygonTypeProperty = control.GetProperty("PolygonType");

        RotateAngle = this.GetPropertyValue<long>("RotateAngle");
        LineColorIfNotFocused = this.GetPropertyValue<long>("LineColor").ToMediaColor();
        ShapeThicknessIfNotFocused = this.GetPropertyValue<int>("ShapeThickness");

        _turnedOnColor = this.GetPropertyValue<long>("Color").ToMediaColor();
        _turnedOffColor = this.GetPropertyValue<long>("ColorFalse").ToMediaColor();

        // The shape starts unfocused, so it begins with the stored outline values.
        ShapeThickness = ShapeThicknessIfNotFocused;
        LineColor = LineColorIfNotFocused;
        _valueVariable = variable.VariablesIds.FirstOrDefault();

        Points = new PointCollection();
        // The points are built once here from the current Width and Height and are only added to
        // afterwards.
        foreach (var point in new GeneratePolygonFigureService().GenerateFigureByPolygonType(
                     (PolygonType)polygonTypeProperty.Value, Width, Height))
        {
            Points.Add(point);
        }

        // The off color is shown until a matching value arrives.
        Fill = _turnedOffColor;
        CanBeSelected = canBeSelectedSpecification.IsSatisfied(control);
    }

    public long RotateAngle { get; }
    /// <summary>
    /// The rotation pivots on the center of the control's box, for example (50, 25) for a 100 by 50
    /// control.
    /// </summary>
    public double RotateCenterX => Width / 2d;
    public double RotateCenterY => Height / 2d;
    public PointCollection Points { get; }

    public Color Fill
    {
        get => _fillColor;
        private set
        {
            _fillColor = value;
            OnPropertyChanged(nameof(Fill));
        }
    }

    public Color LineColor { get; set; }
    public Color LineColorIfNotFocused { get; init; }
    /// <summary>
    /// The theme is read on each access, so focusing the shape picks up the current theme's border
    /// color and width.
    /// </summary>
    public Color LineColorIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;
    public int ShapeThickness { get; set; }
    public int ShapeThicknessIfNotFocused { get; init; }
    public int ShapeThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;

    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        if (variable != _valueVariable)
            return;
        var isVisible = Convert.ToBoolean(value);

        // The value is converted to bool: true selects the on color, false the off color.
        Fill = isVisible ? _turnedOnColor : _turnedOffColor;
    }

    public bool CanBeSelected { get; init; }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            // Setting the same focus state again raises no notifications.
            if (_isFocused == value)
                return;
            _isFocused = value;
            // LineColor and ShapeThickness are plain auto-properties that raise nothing
            // themselves, so both change notifications are raised here by hand.
            ShapeThickness = _isFocused ? ShapeThicknessIfFocused : ShapeThicknessIfNotFocused;
            LineColor = _isFocused ? LineColorIfFocused : LineColorIfNotFocused;
            OnPropertyChanged(nameof(ShapeThickness));
            OnPropertyChanged(nameof(LineColor));
        }
    }

    public bool IsDefaultFocused => false;
    public IActionGroup GetActionGroup(string eventType)
    {
        // eventType is used as the name of the property that holds the action group.
        var control = Control.GetProperty<PropertyActionGroup>(eventType);
        return control.ActionGroup;
    }
}
