/*
 * Parameter row that carries a text value plus horizontal padding tied to the owning control's
 * EditedCellBorderThickness property. It refreshes Padding whenever that property changes, and
 * CleanUp detaches the listener.
 */
using System;
using System.Windows.Controls;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Thickness = System.Windows.Thickness;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Control;

internal class NumericParameterViewModel : BaseParameterViewModel
{
    private readonly BasePropertyElement _borderThicknessProperty;
    public NumericParameterViewModel(string name, string measuringUnit, string value, IPropertyProvider controlModel) 
        : base(name, measuringUnit)
    {
        _borderThicknessProperty = controlModel.GetProperty("EditedCellBorderThickness");
        _borderThicknessProperty.ValueChanged += OnBorderThicknessChanged;

        Value = value;
    }
        
    public string Value { get; set; }

    private int BorderThickness => Convert.ToInt32(_borderThicknessProperty.Value);

    /// <summary>
    /// The thickness pads left and right only; for example, a thickness of 2 gives padding (2, 0,
    /// 2, 0).
    /// </summary>
    public Thickness Padding => new(BorderThickness, default, BorderThickness, default);

    private void OnBorderThicknessChanged(object? sender, ControlsProperties.PropertyValueEventArgs e)
    {
        OnPropertyChanged(nameof(Padding));
    }

    public override void CleanUp()
    {
        _borderThicknessProperty.ValueChanged -= OnBorderThicknessChanged;
    }
}
