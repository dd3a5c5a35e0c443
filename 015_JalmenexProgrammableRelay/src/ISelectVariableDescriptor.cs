/*
 * Picks a variable descriptor limited to the given types, with the current one passed in.
 */
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay
{
    public interface ISelectVariableDescriptor
    {
        IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor current);
    }
}
