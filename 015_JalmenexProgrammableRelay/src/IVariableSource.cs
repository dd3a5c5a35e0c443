/*
 * Looks variables up by Guid: descriptor, program variable, usage flag and an array's element
 * descriptors.
 */
using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay;

public interface IVariableSource
{
    IVariableDescriptor GetVariableDescriptor(System.Guid idVariable);

    BaseVariable GetVariable(System.Guid idVariable, ProgramCode program);

    bool IsUsed(System.Guid variableId);

    IEnumerable<IVariableDescriptor> GetArrayElements(System.Guid arrayVariableId);
}
