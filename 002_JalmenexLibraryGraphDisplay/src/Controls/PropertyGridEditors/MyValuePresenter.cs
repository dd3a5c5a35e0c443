/*
 * Backs a property-grid editor where a value is either a bound variable descriptor or an unsigned
 * integer constant. The constructor picks the mode from the initial value and fills the matching
 * display text. OnSelectVariableDescriptor and EndEdit then replace PropertyValue, and the two
 * binding-flag setters keep the flags opposite.
 */
using System;
using System.Collections.Generic;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors
{
  public sealed class MyValuePresenter : IPropertyValueEditorController
  {
    private bool _isBindingToConstant;
    private bool _isBindingToVariable = true;
    private readonly ISelectVariableDescriptor _selectVariableDescriptor;
    internal object PropertyValue { get; private set; }
    private readonly object _defaultValue;
    private VariableType _varType;

    public string ConstantValueText { get; set; } = Resources.MyValuePresenterConstantValueText;
    public string VariableValueText { get; set; } = Resources.MyValuePresenterVariableValueText;

    public MyValuePresenter(object propertyValue, VariableType valueType, object defaultValue, ISelectVariableDescriptor selectVariableDescriptor)
    {
      _selectVariableDescriptor = selectVariableDescriptor;

      PropertyValue = propertyValue;
      _defaultValue = defaultValue;
      this._varType = valueType;
      // A null value is not an IVariableDescriptor, so null starts in constant mode with empty
      // constant text.
      _isBindingToVariable = propertyValue is IVariableDescriptor;
      _isBindingToConstant = !_isBindingToVariable;
      if(_isBindingToVariable)
        VariableValueText = propertyValue == null ? String.Empty : propertyValue.ToString();
      else
        ConstantValueText = propertyValue == null ? String.Empty : propertyValue.ToString();
    }

    public void OnSelectVariableDescriptor()
    {
      IVariableDescriptor variableDescriptor = null;
      if(_selectVariableDescriptor != null)
      {
        // The selector is offered only this editor's variable type, and null as the current
        // selection.
        variableDescriptor = _selectVariableDescriptor.SelectVariableDescriptor(new List<VariableType>{_varType}, variableDescriptor);
        // A null result means nothing was chosen, so text and value stay unchanged.
        if (variableDescriptor == null) return;
        // An empty descriptor stores the default value instead of the descriptor.
        var value = variableDescriptor.IsEmpty ? _defaultValue : variableDescriptor;
        VariableValueText = value == null ? String.Empty : value.ToString();
        PropertyValue = value;
      }
    }

    public bool IsBindingToVariable
    {
      get { return _isBindingToVariable; }
      set
      {
        _isBindingToVariable = value;
        _isBindingToConstant = !value;
      }
    }

    public bool IsBindingToConstant
    {
      get { return _isBindingToConstant; }
      set
      {
        _isBindingToConstant = value;
        _isBindingToVariable = !value;
      }
    }

    public void EndEdit()
    {
      uint parsed;
      // Commits only in constant mode: empty text gives null, "42" gives 42u, and "-1" or "abc"
      // leaves PropertyValue unchanged.
      if(_isBindingToConstant && (String.IsNullOrEmpty(ConstantValueText) || UInt32.TryParse(ConstantValueText, out parsed)))
        PropertyValue = String.IsNullOrEmpty(ConstantValueText) ? null : (object)UInt32.Parse(ConstantValueText);

    }
  }
}
