/*
 * Add-on host exposing the device name and four groups of variable descriptors (RAM, own network,
 * remote network and service), plus a variable index lookup and asynchronous project compilation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IProjectVariablesHost : IAddOnHost
{
    string GetDeviceName();

    IEnumerable<IVariableDescriptor> GetRamVariableDescriptors();

    IEnumerable<IVariableDescriptor> GetOwnNetworkVariableDescriptors();

    IEnumerable<IVariableDescriptor> GetRemoteNetworkVariableDescriptors();

    IEnumerable<IVariableDescriptor> GetServiceVariableDescriptors();

    int GetIndexVariable(IVariableDescriptor variableDescriptor);

    Task CompileProject();
}
