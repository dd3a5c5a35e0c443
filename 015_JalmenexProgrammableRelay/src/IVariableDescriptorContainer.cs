/*
 * Lists variable descriptors and sets one by property name, which may be null.
 */
using System.Collections.Generic;
using Jalmenex.General.Annotations;

namespace Jalmenex.ProgrammableRelay;

public interface IVariableDescriptorContainer
{
    IEnumerable<IVariableDescriptor> GetVariableDescriptors();

    void SetVariableDescriptor([CanBeNull]string propertyName, IVariableDescriptor variableDescriptor);
}
