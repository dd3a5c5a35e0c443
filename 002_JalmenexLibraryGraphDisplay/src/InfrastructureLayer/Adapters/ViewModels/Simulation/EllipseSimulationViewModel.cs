/*
 * Draws an ellipse or elliptical sector whose fill switches between two colours according to one
 * boolean variable, and shows a theme-defined border while focused. The constructor reads colours,
 * thickness and the sector angles from the control's properties. It turns those angles into arc
 * end points and a large-arc flag for drawing the path. UpdateValue changes the fill when its
 * variable changes. The IsFocused setter swaps the border colour and thickness between the
 * configured and the theme values.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Point = System.Windows.Point;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Simulation;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal class EllipseSimulationViewModel : ControlSimulationViewModel, ISelectableControl
{
    /// <summary>
    /// Fill used for a false value, and also the starting fill before any update arrives.
    /// </summary>
    protected readonly Color ColorFalse;
    protected readonly Color ColorTrue;
    protected readonly Guid VariableId;
    private bool _isFocused;

    public EllipseSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService,
        ISpecification<VisualControlModel> canBeSelectedSpecification
    )
        : base(control, themeManager, simulationService)
    {
        ColorFalse = ColorsConverter.ToMediaColor(GetPropertyValue<long>("ColorFalse"));
        ColorTrue = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Color"));
        BorderColorIfNotFocused = ColorsConverter.ToMediaColor(GetPropertyValue<long>("BorderColor"));
        ShapeThicknessIfNotFocused = GetPropertyValue<int>("ShapeThickness");
        PropertyVariable variable = control.GetProperty<PropertyVariable>("Variable");

        FillColor = ColorFalse;
        // Uses the first bound variable; with none bound it is Guid.Empty, which no update is
        // likely to match.
        VariableId = variable.VariablesIds.FirstOrDefault();
        ShapeThickness = ShapeThicknessIfNotFocused;
        EllipseData ellipseData = GetPropertyValue<EllipseData>("EllipseData");
        SectorHelperService sectorHelperService = new();

        // The end points are computed once from the size at construction time; later size changes
        // do not move them.
        ArcStartPoint = sectorHelperService.GetPointOnEllipseByAngle(ellipseData.SectorBeginAngle, Width, Height);
        ArcEndPoint = sectorHelperService.GetPointOnEllipseByAngle(ellipseData.SectorEndAngle, Width, Height);
        IsSector = ellipseData.IsSector;
        // Sweep from the begin angle to the end angle, wrapped into 0 to 360. For example, 300 to
        // 60 gives -240, then 120, so it is not a large arc, while 30 to 270 gives 240, which is.
        int difference = ellipseData.SectorEndAngle - ellipseData.SectorBeginAngle;
        if (difference < 0)
        {
            difference += 360;
        }

        IsLargeArc = difference > 180;

        // Worked out once from the control; it does not change afterwards.
        CanBeSelected = canBeSelectedSpecification.IsSatisfied(control);
    }

    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        if (variable != VariableId)
        {
            return;
        }

        bool condition = Convert.ToBoolean(value);
        // Any value that Convert.ToBoolean treats as true selects the "Color" property.
        FillColor = condition ? ColorTrue : ColorFalse;
        OnPropertyChanged(nameof(FillColor));
    }

    public Color BorderColorIfNotFocused { get; init; }
    public Color BorderColorIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;
    public Color FillColor { get; protected set; }
    public int ShapeThicknessIfNotFocused { get; init; }
    public int ShapeThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;
    public int ShapeThickness { get; set; }
    /// <summary>
    /// The sector outline is drawn at double the current shape thickness.
    /// </summary>
    public int SectorThickness => ShapeThickness * 2;
    /// <summary>
    /// Centre and arc radii are half the width and height.
    /// </summary>
    public Point EllipseCenter => new(Width / 2, Height / 2);
    public Size ArcSize => new(Width / 2, Height / 2);

    public Point ArcStartPoint { get; init; }
    public Point ArcEndPoint { get; init; }
    public bool IsSector { get; init; }
    public bool IsLargeArc { get; init; }
    public bool CanBeSelected { get; init; }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            if (_isFocused == value)
            {
                // Repeated values are ignored, so no notification is raised.
                return;
            }

            _isFocused = value;
            // On focus, the theme's selected border width and colour replace the configured ones;
            // losing focus restores them.
            ShapeThickness = _isFocused ? ShapeThicknessIfFocused : ShapeThicknessIfNotFocused;
            BorderColor = _isFocused ? BorderColorIfFocused : BorderColorIfNotFocused;
            OnPropertyChanged(nameof(ShapeThickness));
            OnPropertyChanged(nameof(SectorThickness));
            OnPropertyChanged(nameof(BorderColor));
        }
    }

    public bool IsDefaultFocused => false;

    public IActionGroup GetActionGroup(string eventType)
    {
        // Looks up the action group stored under a property named after the event type.
        return Control.GetProperty<PropertyActionGroup>(eventType).ActionGroup;
    }
}
