using System;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace UniversalInputOutputModule.Models
{
  /// <summary>
  /// The value of one described parameter of the module.
  /// </summary>
  [Serializable]
  internal sealed class ParameterModel : IParameterModel
  {
    private object _parameterValue;

    public ParameterModel(ParameterDescription parameterDescriptor, object parameterValue)
    {
      ParameterDescriptor = parameterDescriptor;
      _parameterValue = parameterValue;
    }

    public ParameterDescription ParameterDescriptor { get; }

    public string Name => ParameterDescriptor.Name;

    public int ParameterId => ParameterDescriptor.Index;

    /// <summary>
    /// Handlers are left out of serialization, so a deserialized copy starts with none.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<ValueChangedEventArgs> ValueChanged;

    public object ParameterValue
    {
      get => _parameterValue;
      set
      {
        var oldValue = _parameterValue;
        _parameterValue = value;
        // Raised on every set, even when the new value equals the old one.
        ValueChanged?.Invoke(this, new ValueChangedEventArgs(oldValue, value));
      }
    }
  }
}
