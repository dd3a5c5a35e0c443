/*
 * Passes requests to add writing or reading references between a parameter and a variable
 * descriptor on to the module host, tagging each request with the container name fixed at
 * construction.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    public sealed class AddReferenceToVariableService
    {
        private readonly IParametersContainerModuleHost _host;
        private readonly string _containerName;

        public AddReferenceToVariableService(
            IParametersContainerModuleHost host,
            string containerName)
        {
            _host = host;
            // The name is stored once, so every reference this instance adds is attributed to the
            // same container.
            _containerName = containerName;
        }

        public void AddWritingReferenceToVariable(
            Guid variableDescriptorUniqueId,
            string pathFromCatalogNames,
            int parameterUniqueId,
            string parameterDisplayName)
        {
            // The stored container name goes between the descriptor id and the catalog path, in
            // the argument order the host call takes.
            _host.AddWritingReferenceToVariable(
                variableDescriptorUniqueId,
                _containerName,
                pathFromCatalogNames,
                parameterUniqueId,
                parameterDisplayName);
        }

        public void AddReadingReferenceToVariable(
            Guid variableDescriptorUniqueId,
            string pathFromCatalogNames,
            int parameterUniqueId,
            string parameterDisplayName)
        {
            // The arguments map the same way as in the writing method. Only the host method
            // differs, which keeps reading references apart from writing ones.
            _host.AddReadingReferenceToVariable(
                variableDescriptorUniqueId,
                _containerName,
                pathFromCatalogNames,
                parameterUniqueId,
                parameterDisplayName);
        }
    }
}
