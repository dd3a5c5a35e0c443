/*
 * Model in a tree with a parent and children; it tracks modification, builds a node container for
 * a host and lists device parameters.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
    public interface IModelInfo
    {
        bool IsModified {get;set;}
        IModelInfo ParentModelInfo { get; }
        Interfaces.INodeContainer CreateNodeContainer(Interfaces.IModuleHost host);
        IList<IModelInfo> GetModelChildren();
        IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);
    }
}
