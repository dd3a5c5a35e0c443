/*
 * Exposes an already built node container as a leaf settings model under a required parent.
 * CreateNodeContainer ignores the host and returns the same instance on each call, and the model
 * contributes no device parameters and has no children.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Entities
{
    internal class PasswordSettingsModel : IModelInfo
    {
        private readonly INodeContainer _nodeContainer;

        public PasswordSettingsModel(INodeContainer nodeContainer, IModelInfo parent)
        {
            _nodeContainer = nodeContainer ?? throw new ArgumentNullException(nameof(nodeContainer));
            ParentModelInfo = parent ?? throw new ArgumentNullException(nameof(parent));
        }

        /// <summary>
        /// Always reads false and discards any assigned value, so changes are never reported
        /// through this model.
        /// </summary>
        public bool IsModified { get => false; set { } }
        public IModelInfo ParentModelInfo { get; }

        public INodeContainer CreateNodeContainer(IModuleHost host)
        {
            return _nodeContainer;
        }

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            yield break;
        }

        public IList<IModelInfo> GetModelChildren()
        {
            return new List<IModelInfo>(0);
        }
    }

}
