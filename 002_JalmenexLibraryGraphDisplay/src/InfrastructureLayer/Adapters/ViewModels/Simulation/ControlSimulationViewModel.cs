/*
 * Abstract base for simulated visual controls. The constructor collects the variable ids bound
 * through variable properties and finds the visibility variable. It resolves the background,
 * border thickness and border color from the control's own properties, falling back to the current
 * theme when a property is absent. Position and size are read live from the control model on each
 * access. Subclasses extend UpdateValue and call the base, so visibility keeps tracking its
 * variable. The GetPropertyValue helpers read required properties and throw when a value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Color = System.Windows.Media.Color;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public abstract class ControlSimulationViewModel : ObservableRecipient
{
    private bool _isVisible = true;
    private Color _activeColor;

    protected Guid VisibilityVariableId;
    protected readonly VisualControlModel Control;
    protected readonly IReadOnlyThemeManager ThemeManager;
    protected readonly ISimulationService SimulationService;

    protected ControlSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager,
                                         ISimulationService simulationService)
    {
        Control = control;

        var properties = Control.Properties.ToList();

        // The query is deferred, so it runs again over the captured list each time BindedVariables
        // is enumerated.
        BindedVariables = properties
                          .OfType<IVariableProperty>()
                          .SelectMany(p => p.VariablesIds);

        // Guid.Empty means there is no visibility variable. A Visible property that has no ids
        // also yields Guid.Empty.
        VisibilityVariableId = Control.TryGetProperty("Visible") is IVariableProperty visible
                                       ? visible.VariablesIds.FirstOrDefault()
                                       : Guid.Empty;

        ThemeManager = themeManager;
        ActiveColor = ThemeManager.CurrentTheme.ControlActiveColor;
        var backgroundColorProperty = control.TryGetProperty("BackgroundColor");
        // The stored value must be a boxed long for the direct cast to succeed.
        BackgroundColor = backgroundColorProperty is not null
                              ? ColorsConverter.ToMediaColor((long)backgroundColorProperty.Value)
                              : ThemeManager.CurrentTheme.ControlBackgroundColor;
        var borderThicknessProperty = control.TryGetProperty("BorderThickness");
        // Takes the control's own border thickness when present, otherwise the theme's
        // ControlBorderWidth.
        BorderThickness = borderThicknessProperty is not null
            ? Convert.ToInt32(borderThicknessProperty.Value)
            : ThemeManager.CurrentTheme.ControlBorderWidth;

        var borderColorProperty = control.TryGetProperty("BorderColor");
        BorderColor = borderColorProperty is not null
            ? ColorsConverter.ToMediaColor((long)borderColorProperty.Value)
            : ThemeManager.CurrentTheme.ControlBorderColor;
        SimulationService = simulationService;
    }

    public double X => Control.CoordinateX;
    public double Y => Control.CoordinateY;
    public double Width => Control.Width;
    public double Height => Control.Height;
    public IEnumerable<Guid> BindedVariables { get; }

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            _isVisible = value;
            OnPropertyChanged();
        }
    }

    public Color BackgroundColor { get; }
    public virtual Color BorderColor { get; protected set; }
    public virtual Color SelectedBorderColor => ThemeManager.CurrentTheme.ControlSelectedBorderColor;
    public virtual Color ActiveColor
    {
        get => _activeColor;
        protected set
        {
            _activeColor = value;
            OnPropertyChanged();
        }
    }
    public int BorderThickness { get; protected set; }
    /// <summary>
    /// Uniform padding taken from the theme and read on each access. The subclasses here override
    /// it with their own calculations.
    /// </summary>
    public virtual Thickness Padding => new(ThemeManager.CurrentTheme.Padding);

    internal virtual void UpdateValue(Guid variable, object value)
    {
        // Handles visibility only. The subclasses here add their value handling after calling
        // this.
        if(variable == VisibilityVariableId)
            IsVisible = Convert.ToBoolean(value);
    }

    /// <summary>
    /// Throws InvalidOperationException when the value is null. The unboxing cast also fails when
    /// the stored type differs from T, for example an int read as long.
    /// </summary>
    protected T GetPropertyValue<T>(string propertyName) =>
        (T)(Control.GetProperty(propertyName).Value ?? throw new InvalidOperationException());

    protected object GetPropertyValue(string propertyName) =>
        Control.GetProperty(propertyName).Value ?? throw new InvalidOperationException();
}
