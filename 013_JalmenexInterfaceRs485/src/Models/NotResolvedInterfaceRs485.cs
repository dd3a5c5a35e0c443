using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;


namespace Jalmenex.InterfaceRs485.Models
{
    /// <summary>
    /// Placeholder for an interface reference that could not be resolved. Every member throws, so
    /// any use is reported instead of going on with wrong data.
    /// </summary>
    public sealed class NotResolvedInterfaceRs485 : IModelInfo
    {
        internal NotResolvedInterfaceRs485() {}
        public bool IsModified { get { throw new ObjeсtWasNotResolvedException(); } set { throw new ObjeсtWasNotResolvedException(); } }
        public IModelInfo ParentModelInfo { get { throw new ObjeсtWasNotResolvedException(); } }
        public INodeContainer CreateNodeContainer(IModuleHost host) => throw new ObjeсtWasNotResolvedException();

        public IList<IModelInfo> GetModelChildren() => throw new ObjeсtWasNotResolvedException();

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) => throw new ObjeсtWasNotResolvedException();
    }
}
