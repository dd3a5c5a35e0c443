/*
 * Represents an RS-485 interface model that could not be resolved. Every IModelInfo member throws
 * ObjectWasNotResolvedException, so any use fails at once instead of acting on empty data.
 */
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;


namespace Jalmenex.InterfaceRs485.Models
{
    public sealed class NotResolvedInterfaceRs485 : IModelInfo
    {
        /// <summary>
        /// Internal, so only this assembly can create it.
        /// </summary>
        internal NotResolvedInterfaceRs485() {}
        public bool IsModified { get { throw new ObjectWasNotResolvedException(); } set { throw new ObjectWasNotResolvedException(); } }
        public IModelInfo ParentModelInfo { get { throw new ObjectWasNotResolvedException(); } }
        public INodeContainer CreateNodeContainer(IModuleHost host) => throw new ObjectWasNotResolvedException();

        public IList<IModelInfo> GetModelChildren() => throw new ObjectWasNotResolvedException();

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) => throw new ObjectWasNotResolvedException();
    }
}
