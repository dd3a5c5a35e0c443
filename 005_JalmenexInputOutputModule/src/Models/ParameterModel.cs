using System;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.InputOutputModule.Models
{
    /// <summary>
    /// Значение одного параметра контейнера входа/выхода. A new value is null until it is set (the mode
    /// parameter is then filled from the pin type).
    /// </summary>
    [Serializable]
    public sealed class ParameterModel : IParameterModel
    {
        private object _parameterValue;

        public IContainerInputOutputParameterDescription ParameterDescriptor { get; }

        public string Name => ParameterDescriptor.Name;

        public int ParameterId => ParameterDescriptor.UniqueId;

        [field: NonSerialized]
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public object ParameterValue
        {
            get => _parameterValue;
            set
            {
                var oldValue = _parameterValue;
                _parameterValue = value;
                ValueChanged?.Invoke(this, new ValueChangedEventArgs(oldValue, value));
            }
        }

        public ParameterModel(IContainerInputOutputParameterDescription parameterDescriptor)
        {
            ParameterDescriptor = parameterDescriptor;
        }
    }
}
