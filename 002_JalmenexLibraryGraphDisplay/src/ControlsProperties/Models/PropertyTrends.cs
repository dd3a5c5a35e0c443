/*
 * Holds a list of trends as an editable property value, each trend carrying a plotted Variable and
 * a VisibilityVariable. Reads go through TrendCollection, which falls back to an empty collection,
 * and the queries list plotted variables first and then visibility variables, skipping null and
 * empty ones. Removing a variable rebuilds only the affected trends and stores a new collection
 * through SetValue with a last argument of false. Bindings are reported read-only for any control.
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
  internal sealed class PropertyTrends : BasePropertyElement, IVariableProperty, IElementProperty
  {
    public PropertyTrends(string name, VariableType typeProperty) : base(name, typeProperty)
    {
      // Both constructors start from a collection built on an empty array, so Value is non-null
      // until reassigned.
      _value = new TrendCollection(Array.Empty<Trend>());
    }

    public PropertyTrends(BasePropertyElement other) : base(other)
    {
      _value = new TrendCollection(Array.Empty<Trend>());
    }

    [TypeConverter(typeof(EditablePropertyTypeConverter))]
    [Editor(typeof(TrendCollectionEditor), typeof(UITypeEditor))]
    public override object Value
    {
      get { return this._value; }
      set
      {
        SetValue(value, true, true);
      }
    }

    [Browsable(false)]
    public TrendCollection TrendCollection
    {
      get
      {
        // Values that are not a TrendCollection, null included, give a new empty collection that
        // is not kept in _value.
        return Value is TrendCollection trendCollection
          ? trendCollection
          : new TrendCollection(Array.Empty<Trend>());
      }
    }

    [Browsable(false)]
    public IEnumerable<Guid> VariablesIds => TrendCollection.Trends
      .Select(item => item.Variable)
      .Concat(TrendCollection.Trends.Select(item => item.VisibilityVariable))
      .Where(item => item != null && !item.IsEmpty)
      .Select(item => item.Id);


    public IEnumerable<IVariable> SelectNotEmptyVariables() =>
      TrendCollection.Trends
        .Select(item => item.Variable)
        .Concat(TrendCollection.Trends.Select(item => item.VisibilityVariable))
        .Where(item => item != null && !item.IsEmpty)
        .Select(item => item);

    [Browsable(false)]
    public override bool IsReadWriteBinding => false;

    public bool IsVariableReadOnly(IControl control)
    {
      return true;
    }

    public void RemoveVariableById(Guid variableId)
    {
      var trends = TrendCollection.Trends.ToArray();
      var newValue = new Trend[trends.Length];

      for (int i = 0; i < trends.Length; i++)
      {
        // Trends that use the id in neither slot are reused unchanged, keeping count and order.
        if (trends[i].Variable?.Id != variableId && trends[i].VisibilityVariable?.Id != variableId)
        {
          newValue[i] = trends[i];
          continue;
        }

        // Matching slots become EmptyVariable.Instance while LineColor and LineThickness carry
        // over; a trend plotting V with visibility V ends with both slots empty when V is removed.
        var variable = trends[i].Variable?.Id == variableId
          ? EmptyVariable.Instance
          : trends[i].Variable;

        var visibilityVariable = trends[i].VisibilityVariable?.Id == variableId
          ? EmptyVariable.Instance
          : trends[i].VisibilityVariable;

        newValue[i] = new Trend(variable, trends[i].LineColor, trends[i].LineThickness, visibilityVariable);
      }

      SetValue(new TrendCollection(newValue), true, false);
    }

    public IEnumerable<Guid> GetVariableIdsFromOldValue(object oldValue)
    {
      // Null or any other type yields no ids.
      if (oldValue is not TrendCollection collection)
      {
        return Enumerable.Empty<Guid>();
      }
      return collection.Trends
        .Select(item => item.Variable)
        .Concat(collection.Trends.Select(item => item.VisibilityVariable))
        .Where(item => item != null && !item.IsEmpty)
        .Select(item => item.Id);
    }
  }
}
