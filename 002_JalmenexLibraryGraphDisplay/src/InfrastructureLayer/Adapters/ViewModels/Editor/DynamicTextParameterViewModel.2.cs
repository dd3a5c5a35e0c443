/*
 * Exposes a dynamic-text parameter's text plus display values derived from three control-model
 * properties: font size, the read-only flag and the edited-cell border thickness. The constructor
 * subscribes to each property's ValueChanged event, and the handlers re-raise PropertyChanged for
 * the derived members so bindings refresh. CleanUp must be called to detach those handlers;
 * otherwise the control model's properties keep referencing this instance.
 */
using System;
using System.Linq;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class DynamicTextParameterViewModel : BaseParameterViewModel
{
    private readonly BasePropertyElement _fontSize;
    private readonly BasePropertyElement _readOnlyProperty;
    private readonly BasePropertyElement _borderThicknessProperty;

    public DynamicTextParameterViewModel(string name, string measuringUnit, string text,
        DomainLayer.Interfaces.IPropertyProvider controlModel) : base(name, measuringUnit)
    {
        _fontSize = controlModel.GetProperty(nameof(FontSize));
        _readOnlyProperty = controlModel.GetProperty("ReadOnly");
        _borderThicknessProperty = controlModel.GetProperty("EditedCellBorderThickness");
        Text = text;
        _fontSize.ValueChanged += OnFontSizeChanged;
        _readOnlyProperty.ValueChanged += OnReadOnlyChanged;
        _borderThicknessProperty.ValueChanged += OnBorderThicknessChanged;
    }

    public string Text { get; }
    /// <summary>
    /// Convert.ToInt32 rounds a fractional value to the nearest even integer, so 11.5 becomes 12
    /// and 12.5 also becomes 12.
    /// </summary>
    public int FontSize => Convert.ToInt32(_fontSize.Value);

    /// <summary>
    /// FontSize is an int and DefaultFontSize a double, so this is floating-point division; a font
    /// size twice the default gives 2.0.
    /// </summary>
    public double ArrowScale => FontSize / DefaultFontSize;

    /// <summary>
    /// Enum.GetValues returns members sorted by value, so the default is the smallest
    /// DefaultFontsSizes member.
    /// </summary>
    private double DefaultFontSize => (int)Enum.GetValues(typeof(DefaultFontsSizes)).Cast<DefaultFontsSizes>().First();

    /// <summary>
    /// Unboxing cast: the ReadOnly value must be a boxed bool, or this throws.
    /// </summary>
    public bool IsArrowVisible => !(bool)_readOnlyProperty.Value;

    private int BorderThickness => Convert.ToInt32(_borderThicknessProperty.Value);

    /// <summary>
    /// Only the left and right sides take the border thickness; top and bottom stay zero.
    /// </summary>
    public Thickness Padding => new Thickness(BorderThickness, 0.0, BorderThickness, 0.0);

    private void OnFontSizeChanged(object sender, PropertyValueEventArgs e)
    {
        OnPropertyChanged(nameof(FontSize));
        OnPropertyChanged(nameof(ArrowScale));
    }

    private void OnReadOnlyChanged(object sender, PropertyValueEventArgs e)
    {
        OnPropertyChanged(nameof(IsArrowVisible));
    }

    private void OnBorderThicknessChanged(object sender, PropertyValueEventArgs e)
    {
        OnPropertyChanged(nameof(Padding));
    }

    public override void CleanUp()
    {
        _fontSize.ValueChanged -= OnFontSizeChanged;
        _readOnlyProperty.ValueChanged -= OnReadOnlyChanged;
        _borderThicknessProperty.ValueChanged -= OnBorderThicknessChanged;
    }
}
