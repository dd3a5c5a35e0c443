/*
 * Passes programmable relay variable binding requests for version 2 container parameters straight
 * to the module host, keeping no state besides the host reference. Parameters are reduced to their
 * UniqueId and DisplayName before they reach the host. Variable selection goes to the host's
 * output or input picker, depending on whether the parameter view model is read-only.
 */
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Обспечивает активацию входов программируемым реле для параметров контейнера версии 2
    /// </summary>
    internal sealed class ProgramRelayContextAdapter : IProgramRelayContextAdapter
    {
        private readonly IParametersContainerModuleHost _host;

        public ProgramRelayContextAdapter(IParametersContainerModuleHost host)
        {
            _host = host;
        }

        public void RemoveVariableReference(Guid variableUniqueId, int parameterUniqueId)
        {
            _host.RemoveVariableReference(variableUniqueId, parameterUniqueId);
        }

        public void AddWritingReferenceToVariable(Guid variableUniqueId, string path, string containerName, Parameter parameter)
        {
            // The host receives containerName before path, the reverse of this method's own
            // parameter order.
            _host.AddWritingReferenceToVariable(variableUniqueId
                                                    , containerName
                                                    , path
                                                    , parameter.UniqueId
                                                    , parameter.DisplayName);
        }

        public void AddReadingReferenceToVariable(Guid variableUniqueId, string path, string containerName, Parameter parameter)
        {
            // Same argument order as for the writing reference: containerName first, then path.
            _host.AddReadingReferenceToVariable(variableUniqueId
                                                    , containerName
                                                    , path
                                                    , parameter.UniqueId
                                                    , parameter.DisplayName);
        }

        public Jalmenex.ProgrammableRelay.IVariableDescriptor GetLinkedVariableByParameterId(int parameterId)
        {
            return _host.GetLinkedVariableByParameterId(parameterId);
        }

        public Jalmenex.ProgrammableRelay.IVariableDescriptor SelectVariableForParameter(ParameterViewModel parameterViewModel)
        {
            // A read-only parameter is bound as an output, using its preferred output type and
            // passing its current BindingVariable along. Every other parameter goes to the input
            // picker below.
            if (parameterViewModel.ReadOnly)
                return _host.SelectVariableForOutputParameter(parameterViewModel.GetPreferVariableTypeForOutput(), parameterViewModel.BindingVariable);

            return _host.SelectVariableForInputParameter(parameterViewModel.GetPreferVariableTypeForInput(), parameterViewModel.BindingVariable);
        }

        public void OnParameterNameChanged(Guid variableUniqueId, Parameter parameter)
        {
            // The new display name comes first, followed by the variable and parameter ids that
            // identify the link.
            _host.ChangeLinkedParameterName(parameter.DisplayName, variableUniqueId, parameter.UniqueId);
        }
    }
}
