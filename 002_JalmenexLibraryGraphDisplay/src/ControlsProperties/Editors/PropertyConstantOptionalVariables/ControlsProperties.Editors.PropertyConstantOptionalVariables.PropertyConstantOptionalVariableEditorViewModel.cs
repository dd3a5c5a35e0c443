/*
 * Holds a view model for a property that uses either a constant or an optional variable. It starts
 * from the property's current state and writes every change straight back into that property. It
 * clamps the constant to a given range and rounds it for integer-typed properties. SelectVariable
 * opens the shared variable picker and stores the chosen variable.
 */
using System;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.PropertyConstantOptionalVariables;

internal partial class PropertyConstantOptionalVariableEditorViewModel : ObservableObject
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

    public PropertyConstantOptionalVariableEditorViewModel(PropertyConstantOptionalVariable property, IControl control, IVariableSelector variableSelector, float minConstantValue, float maxConstantValue)
    {
        _variableSelector = variableSelector;
        _control = control;
        _constantMinValue = minConstantValue;
        _constantMaxValue = maxConstantValue;
        _property = property;
        // The fields are assigned directly, so the change handler does not run during construction
        // and does not write the state back.
        _constantValue = property.State.Constant;
        // The resource text is shown when the property has no variable.
        _variableName = property.State.Variable?.Name ?? Properties.Resources.EmptyVariable;
    }

    [RelayCommand]
    private void SelectVariable()
    {
        // The picker receives the current variable and the property; its result is written to the
        // property first, and only then shown.
        var variable = VariablePropertyEditor.SelectVariable(_property.State.Variable, _property, _control, _variableSelector);
        _property.UpdateState(variable: variable);
        VariableName = variable.Name;
    }

    /// <summary>
    /// Setting ConstantValue here re-enters this handler with the corrected value. With a range of
    /// 0 to 100, entering 150 sets 100, which runs the handler again and stores 100, so UpdateState
    /// may run twice with the same final value.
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

        if (_property.TypeProperty == VariableType.Integer)
        {
            // MathF.Round rounds midpoints to even, so 2.6 becomes 3 and 2.5 becomes 2.
            ConstantValue = MathF.Round(ConstantValue);
        }
        _property.UpdateState(constant: ConstantValue);
    }
}
