/*
 * Abstract base for simulated controls bound to variables. The constructor reads from the
 * control's properties the first bound variable id, font size, foreground color, read-only flag
 * and border property. A theme value is used when a property is absent. Subclasses compare
 * incoming updates against ValueVariableId.
 */
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

/// <summary>
/// ViewModel контрола, управляемого переменными.
/// </summary>
public abstract class VariableBindedControlSimulationViewModel:ControlSimulationViewModel
{
    private const double DefaultPadding = 2.0;
    private readonly BasePropertyElement? _borderColor;
    /// <summary>
    /// Guid.Empty when the control lists no variables, because FirstOrDefault returns the default
    /// Guid.
    /// </summary>
    protected readonly Guid ValueVariableId;

    protected VariableBindedControlSimulationViewModel(VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService) 
        : base(control, themeManager, simulationService)
    {
        _borderColor = control.TryGetProperty(nameof(VisualControlModel.BorderColor));
        var variable = control.GetProperty<PropertyVariable>(nameof(VisualControlModel.Variable));
        ValueVariableId = variable.VariablesIds.FirstOrDefault();
        var fontSize = control.TryGetProperty(nameof(VisualControlModel.FontSize));
        // Falls back to the theme's default size when the control has no FontSize property.
        FontSize = fontSize is null ? ThemeManager.CurrentTheme.DefaultFontSize : Convert.ToInt32(fontSize.Value);
        var foreground = control.TryGetProperty(nameof(VisualControlModel.Foreground));
        ForegroundColor = foreground is not null
            ? ((long) foreground.Value).ToMediaColor()
            : ThemeManager.CurrentTheme.ControlForegroundColor;
        var readOnly = control.TryGetProperty(VisualControlModel.ReadOnlyPropertyName);
        // These two flags are always complements: a missing ReadOnly property means selectable and
        // not read-only.
        CanBeSelected = readOnly is null || !Convert.ToBoolean(readOnly.Value);
        IsReadOnly = readOnly is not null && Convert.ToBoolean(readOnly.Value);
        // A fixed 2 on all sides; subclasses can override Padding to replace it.
        Padding = new Thickness(DefaultPadding);
    }

    public bool CanBeSelected { get; }

    public bool IsReadOnly { get; }

    public int FontSize { get; }

    public Color ForegroundColor { get; }

    /// <summary>
    /// The stored property is converted on each access. Without the property, the theme's read-only
    /// background color is used.
    /// </summary>
    public override Color BorderColor =>
        _borderColor is not null
            ? ((long) _borderColor.Value).ToMediaColor()
            : ThemeManager.CurrentTheme.ControlBackgroundReadonlyColor;

    public override Thickness Padding { get; }

    /// <summary>
    /// Zero margin by default; subclasses may override it.
    /// </summary>
    protected virtual Thickness DefaultTextMargin => new(0, 0, 0, 0);

    /// <summary>
    /// Read from the current theme on each access.
    /// </summary>
    public Thickness BorderWidth => new(ThemeManager.CurrentTheme.ControlBorderWidth);
}
