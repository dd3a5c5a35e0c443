using System;
using System.ComponentModel;
using System.Reflection;
using UniversalInputOutputModule.ViewModels;

namespace UniversalInputOutputModule.PropertyGrid
{
  /// <summary>
  /// A grid row for one parameter: reads and writes the view model's property, converts through the
  /// parameter type's converter.
  /// </summary>
  internal sealed class ParameterPropertyDescriptor : PropertyDescriptor
  {
    private readonly ParameterViewModel _parameter;
    private readonly PropertyInfo _property;
    private readonly object _owner;

    public ParameterPropertyDescriptor(ParameterViewModel parameter, PropertyInfo property, Attribute[] attributes, object owner)
      : base(parameter.Name, attributes)
    {
      _parameter = parameter;
      _property = property;
      _owner = owner;
    }

    public override Type ComponentType => _owner.GetType();

    public override bool IsReadOnly => _parameter.IsReadOnly;

    /// <summary>
    /// The type of the parameter's value, so that a grid converts the row's text through the row's converter before
    /// setting it, as .NET's does for any type and Mono's only for a type the text is not already of.
    /// </summary>
    public override Type PropertyType => _property.GetValue(_parameter)?.GetType() ?? _property.PropertyType;

    public override TypeConverter Converter => _parameter.TypeConverter;

    public override bool CanResetValue(object component) => false;

    public override object GetValue(object component) => _property.GetValue(_parameter);

    public override void ResetValue(object component)
    {
    }

    public override void SetValue(object component, object value)
    {
      // Mono's grid hands on the row's text as it is, where .NET's converts it first.
      _property.SetValue(_parameter, value is string text ? Converter.ConvertFrom(text) : value);
      OnValueChanged(component, EventArgs.Empty);
    }

    public override bool ShouldSerializeValue(object component) => false;
  }
}
