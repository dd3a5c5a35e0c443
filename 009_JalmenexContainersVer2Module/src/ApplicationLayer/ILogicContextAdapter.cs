/*
 * Gateway from this module to the programmable relay logic: it manages links between variables and
 * device parameters and does the device reads, writes, reboot and settings apply used by the
 * Ethernet settings services.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    public interface ILogicContextAdapter
    {
        void RemoveVariableReference(Guid variableUniqueId, int parameterUniqueId);

        void AddWritingReferenceToVariable(Guid variableUniqueId, string path, string containerName, Parameter parameter);

        void AddReadingReferenceToVariable(Guid variableUniqueId, string path, string containerName, Parameter parameter);

        IVariableDescriptor GetLinkedVariableByParameterId(Guid deviceInstanceUId, int parameterId);

        void OnParameterNameChanged(Guid variableUniqueId, Parameter parameter);

        Task ReadParameters(IEnumerable<Parameter> parameters);

        Task WriteParameters(IEnumerable<Parameter> parameters, IWin32Window owner);

        /// <summary>
        /// ApplySettingsService uses this when the device family has no apply parameter.
        /// </summary>
        Task RebootDevice(IWin32Window owner);

        /// <summary>
        /// ApplySettingsService passes the apply parameter here with its value set to "1".
        /// </summary>
        Task ApplyEthernetSettings(Parameter applyParameter, IWin32Window owner);
    }
}
