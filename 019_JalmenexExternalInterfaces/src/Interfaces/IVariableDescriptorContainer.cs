/*
 * Anything that can list the variable descriptors it holds.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IVariableDescriptorContainer
    {
        IEnumerable<IVariableDescriptor> GetVariableDescriptors();
    }
}
