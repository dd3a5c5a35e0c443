/*
 * Exposes display values for a dynamic text parameter, read from three named properties of a
 * control model: font size, the read-only flag and the edited-cell border thickness. Each
 * property's ValueChanged event raises change notifications for the values derived from it, until
 * CleanUp detaches the three handlers.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Fonts;
using System.Windows;
using System.Linq;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class DynamicTextParameterViewModel : BaseParameterViewModel
{
    private readonly BasePropertyElement _fontSize;
    private readonly BasePropertyElement _readOnlyProperty;
    private readonly BasePropertyElement _borderThicknessProperty;

    public DynamicTextParameterViewModel(
        string name,
        string measuringUnit,
        string text,
        IPropertyProvider controlModel) :
        base(name,
            measuringUnit)
    {
        _fontSize = controlModel.GetProperty("FontSize");
        _readOnlyProperty = controlModel.GetProperty("ReadOnly");
        _borderThicknessProperty = controlModel.GetProperty("EditedCellBorderThickness");
        
        this.Text = text;

        this._fontSize.ValueChanged += this.OnFontSizeChanged;
        this._readOnlyProperty.ValueChanged += this.OnReadOnlyChanged;
        this._borderThicknessProperty.ValueChanged += this.OnBorderThicknessChanged;
    }

    public string Text { get; }

    public int FontSize => Convert.ToInt32(this._fontSize.Value);

    /// <summary>
    /// Dividing the int font size by the double default gives a fractional scale; a font size of 24
    /// against a default of 12 gives 2.0.
    /// </summary>
    public double ArrowScale => this.FontSize / this.DefaultFontSize;

    /// <summary>
    /// Takes the first value that Enum.GetValues returns, which orders members by underlying value.
    /// </summary>
    private double DefaultFontSize => (int) Enum.GetValues(typeof(DefaultFontsSizes)).Cast<DefaultFontsSizes>().First();
    
    /// <summary>
    /// The ReadOnly value must be a bool, or the cast throws; the arrow shows only while the
    /// control is editable.
    /// </summary>
    public bool IsArrowVisible => !(bool) this._readOnlyProperty.Value;

    private int BorderThickness => Convert.ToInt32(this._borderThicknessProperty.Value);
    
    /// <summary>
    /// Border thickness pads the left and right sides only.
    /// </summary>
    public Thickness Padding => new(this.BorderThickness, 0, this.BorderThickness, 0);

    private void OnFontSizeChanged(object? sender, PropertyValueEventArgs e)
    {
        this.OnPropertyChanged(nameof(this.FontSize));
        this.OnPropertyChanged(nameof(this.ArrowScale));
    }
    
    private void OnReadOnlyChanged(object? sender, PropertyValueEventArgs e)
    {
        this.OnPropertyChanged(nameof(this.IsArrowVisible));
    }
    
    private void OnBorderThicknessChanged(object? sender, PropertyValueEventArgs e)
    {
        this.OnPropertyChanged(nameof(this.Padding));
    }
    
    /// <summary>
    /// Removes the handlers added in the constructor, so the property elements no longer call into
    /// this view model.
    /// </summary>
    public override void CleanUp()
    {
        this._fontSize.ValueChanged -= OnFontSizeChanged;
        this._readOnlyProperty.ValueChanged -= OnReadOnlyChanged;
        this._borderThicknessProperty.ValueChanged -= OnBorderThicknessChanged;
    }
}
