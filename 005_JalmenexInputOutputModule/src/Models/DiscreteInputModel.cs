using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.InputOutputModule.Models
{
    /// <summary>
    /// Модель дискретного входа (discrete outputs use it too, with filtering off).
    /// </summary>
    [Serializable]
    public sealed class DiscreteInputModel : InputOutputModelBase
    {
        public int ParameterIndex { get; }

        /// <summary>
        /// Whether the device filters this input; the filter is shown and written only then.
        /// </summary>
        public bool IsFilter { get; set; }

        public int Filter { get; set; } = Validators.Constants.DiscreteInputMinFilterValue;

        public DiscreteInputModel(int parameterIndex, bool isFilter)
        {
            ParameterIndex = parameterIndex;
            IsFilter = isFilter;
        }

        public DiscreteInputModel(DiscreteInputModelSnapshot snapshot) : this(snapshot.ParameterIndex, snapshot.IsFilter)
        {
            Filter = snapshot.Filter;
            Comment = snapshot.Comment;
        }

        public DiscreteInputModelSnapshot CreateSnapshot() => new(Filter, Comment, ParameterIndex, IsFilter);

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            if (IsFilter)
                yield return CreateParameter(parameterFactory, nameof(Filter), typeof(byte), Filter);
        }
    }

    /// <summary>
    /// Снимок модели дискретного входа
    /// </summary>
    public sealed record DiscreteInputModelSnapshot(int Filter, string Comment, int ParameterIndex, bool IsFilter);
}
