/*
 * Builds a link from a variable descriptor to a container node at the given index.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IVisualizationBuilderFacade
{
    void BuildLinkFromVariable(IVariableDescriptor variableDescriptor, string containerName, int nodeIndex);
}
