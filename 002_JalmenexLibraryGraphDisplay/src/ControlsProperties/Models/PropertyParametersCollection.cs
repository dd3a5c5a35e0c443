/*
 * Holds a control's parameter list as an editable property value and tracks the variables it
 * references, each parameter binding a value Variable and a Visibility variable. Reads go through
 * ParametersCollection, which falls back to an empty collection, and the id queries, the removal
 * and the old-value lookup list value variables first and then visibility variables, skipping null
 * and empty ones. Removal rebuilds only the parameters that use the id and stores a new collection
 * through SetValue with a last argument of false.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
  [Serializable]
  internal sealed class PropertyParametersCollection : BasePropertyElement, IVariableProperty, IElementProperty
  {
    public PropertyParametersCollection(string name, VariableType typeProperty) : base(name, typeProperty)
    {
      _value = new ParameterCollection();
    }

    public PropertyParametersCollection(BasePropertyElement other) : base(other)
    {
      _value = new ParameterCollection();
    }

    [TypeConverter(typeof(EditablePropertyTypeConverter))]
    [Editor(typeof(ParameterCollectionEditor), typeof(UITypeEditor))]
    public override object Value
    {
      get { return this._value; }
      set
      {
        this.SetValue(value, true, true);
      }
    }

    [Browsable(false)]
    public ParameterCollection ParametersCollection
    {
      get
      {
        // Anything other than a ParameterCollection in Value, null included, gives a new empty
        // collection that is not kept in _value.
        return Value is ParameterCollection parametrCollection
          ? parametrCollection
          : new ParameterCollection();
      }
    }

    [Browsable(false)]
    public IEnumerable<Guid> VariablesIds => ParametersCollection.Parameters
      .Select(item => item.Variable)
      .Concat(ParametersCollection.Parameters.Select(item => item.Visibility))
      .Where(item => item != null && !item.IsEmpty)
      .Select(item => item.Id);

    public IEnumerable<IVariable> SelectNotEmptyVariables() =>
      ParametersCollection.Parameters
        .Select(item => item.Variable)
        .Concat(ParametersCollection.Parameters.Select(item => item.Visibility))
        .Where(item => item != null && !item.IsEmpty)
        .Select(item => item);

    public void RemoveVariableById(Guid variableId)
    {
      var parameters = ParametersCollection.Parameters.ToArray();
      var newValue = new Parameter[parameters.Length];

      for (int i = 0; i < parameters.Length; i++)
      {
        if (parameters[i].Variable?.Id != variableId &&
            parameters[i].Visibility.Id != variableId)
        {
          // Parameters that use the id in neither slot are reused as they are, keeping count and
          // order.
          newValue[i] = parameters[i];
          continue;
        }

        // A matching slot becomes EmptyVariable.Instance rather than null, and the other slot
        // keeps its variable, so a parameter bound to the id in both slots ends with both empty.
        var variableParam = parameters[i].Variable?.Id == variableId
          ? EmptyVariable.Instance
          : parameters[i].Variable;

        var visibilityParam = parameters[i].Visibility.Id == variableId
          ? EmptyVariable.Instance
          : parameters[i].Visibility;

        // Every other field is copied unchanged, so only the bindings differ from the old
        // parameter.
        newValue[i] = new Parameter(parameters[i].Name, parameters[i].MeasuringUnit,
          parameters[i].CharactersCount, parameters[i].DecimalPlaces,
          variableParam, visibilityParam, parameters[i].DisplayFormat, parameters[i].Strings);
      }

      SetValue(new ParameterCollection(newValue), true, false);
    }

    public IEnumerable<Guid> GetVariableIdsFromOldValue(object oldValue)
    {
      if (oldValue is not ParameterCollection collection)
      {
        return Enumerable.Empty<Guid>();
      }
      return collection.Parameters
        .Select(item => item.Variable)
        .Concat(collection.Parameters.Select(item => item.Visibility))
        .Where(item => item != null && !item.IsEmpty)
        .Select(item => item.Id);
    }

    public bool IsVariableReadOnly(IControl control)
    {
      // Read-only when the property is not a read-write binding or when the control asks for
      // read-only bindings; only a read-write binding on a control that does not ask gives false.
      return !IsReadWriteBinding || control.IsSetsVariableBindingToReadonly;
    }
  }
}
