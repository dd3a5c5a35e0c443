/*
 * Creates a node container for a model within a module host.
 */
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ExternalInterfaces
{
    public interface INodeContainerFactory
    {
        INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host);
    }
}
