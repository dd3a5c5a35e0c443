using System.ComponentModel;
using UniversalInputOutputModule.Models;

namespace UniversalInputOutputModule.ViewModels
{
  /// <summary>
  /// One parameter as the property grid shows it: texts from its description, the value through its
  /// type's converter.
  /// </summary>
  internal sealed class ParameterViewModel
  {
    public ParameterViewModel(ParameterModel model, TypeConverter typeConverter, string typeDisplayName)
    {
      Model = model;
      TypeConverter = typeConverter;
      TypeDisplayName = typeDisplayName;
    }

    public ParameterModel Model { get; }

    public TypeConverter TypeConverter { get; }

    public string TypeDisplayName { get; }

    public string Name => Model.Name;

    public string GroupName => Model.ParameterDescriptor.GroupName;

    /// <summary>
    /// Falls back to Name only for null; an empty display name stays empty.
    /// </summary>
    public string DisplayName => Model.ParameterDescriptor.DisplayName ?? Model.Name;

    public string Description => Model.ParameterDescriptor.Description;

    public bool IsReadOnly => Model.ParameterDescriptor.IsReadOnly;

    public object ParameterValue
    {
      get => Model.ParameterValue;
      // Writes go to the model, so its ValueChanged fires. IsReadOnly is not checked here.
      set => Model.ParameterValue = value;
    }
  }
}
