using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.InputOutputModule.Models
{
    /// <summary>
    /// Модель входа/выхода, параметры которого заданы описанием устройства; the block is identified by
    /// parameter id and variable index.
    /// </summary>
    [Serializable]
    public sealed class DynamicInputOutputModel : InputOutputModelBase
    {
        public IReadOnlyList<IParameterModel> ParameterModels { get; }

        public InputOutputIdentificator InputOutputIdentificator { get; }

        public DynamicInputOutputModel(IEnumerable<ParameterModel> parameterModels, InputOutputIdentificator inputOutputIdentificator)
        {
            ParameterModels = parameterModels.ToList<IParameterModel>();
            InputOutputIdentificator = inputOutputIdentificator;
        }
    }
}
