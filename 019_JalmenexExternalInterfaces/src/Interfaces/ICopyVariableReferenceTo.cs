/*
 * Copies a variable reference from the implementer onto a given variable descriptor.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface ICopyVariableReferenceTo
{
    void CopyTo(IVariableDescriptor variableDescriptor);
}
