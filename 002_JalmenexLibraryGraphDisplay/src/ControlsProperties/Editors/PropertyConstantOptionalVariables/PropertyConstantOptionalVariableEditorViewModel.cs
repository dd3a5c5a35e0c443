/*
 * Edits a property that holds a constant number plus an optional variable. The constructor copies
 * the property's current state into the bound fields. Each later change to ConstantValue is
 * clamped, rounded for Int properties and written back through UpdateState. The SelectVariable
 * command stores the chosen variable and refreshes the displayed name.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.PropertyConstantOptionalVariables;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ControlsProperties.Models;
using GraphicInterfaces;
using System;
using System.Diagnostics.CodeAnalysis;

partial class PropertyConstantOptionalVariableEditorViewModel : ObservableObject
{
    private readonly IVariableSelector _variableSelector;
    private readonly IControl _control;
    private readonly float _constantMinValue;
    private readonly float _constantMaxValue;
    private readonly PropertyConstantOptionalVariable _property;
    [ObservableProperty]
    private float _constantValue;
    [ObservableProperty]
    private string _variableName;

    public PropertyConstantOptionalVariableEditorViewModel(PropertyConstantOptionalVariable property, IControl control,
        IVariableSelector variableSelector, float minConstantValue, float maxConstantValue)
    {
        _variableSelector = variableSelector;
        _control = control;
        _constantMinValue = minConstantValue;
        _constantMaxValue = maxConstantValue;
        _property = property;

        _constantValue = property.State.Constant;
        // Shows a resource placeholder text when no variable is set.
        _variableName = property.State.Variable?.Name ?? Properties.Resources.EmptyVariable;
    }

    [RelayCommand]
    private void SelectVariable()
    {
        var variable = VariablePropertyEditor.SelectVariable(_property.State.Variable, _property, _control, _variableSelector);
        _property.UpdateState(variable: variable);
        VariableName = variable.Name;
    }

    /// <summary>
    /// Assigning ConstantValue here re-enters this handler with the corrected value. With bounds 0
    /// and 10, entering 12.7 sets 10. For an Int property, 2.5 becomes 2 because MathF.Round rounds
    /// halves to even.
    /// </summary>
    partial void OnConstantValueChanged(float oldValue, float newValue)
    {
        if (ConstantValue < _constantMinValue)
        {
            ConstantValue = _constantMinValue;
        }
        if (ConstantValue > _constantMaxValue)
        {
            ConstantValue = _constantMaxValue;
        }

        if (_property.TypeProperty == GraphicInterfaces.VariableType.Int)
        {
            ConstantValue = MathF.Round(ConstantValue);
        }

        _property.UpdateState(constant: ConstantValue);
    }
}
