/*
 * Forms the root of the settings tree and turns edited containers into items to store. Each
 * AddContainerStorage call records a file path together with the container's template tags and its
 * parameter catalogs. CreateEntryItems later compares each recorded container against its
 * template. It yields a file item for every changed container, then one store-model item that
 * gathers the differences of all of them. The tree node is owned here and released by Dispose.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ContainersVer2Module.DomainLayer.ValueObjects;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.ValueObjects;
using Jalmenex.DeviceContainersVer2.Services;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Entities
{
    /// <summary>
    /// Представляет тип, описывающий корень дерева модели настроек.
    /// </summary>
    public sealed class RootNodeContainer : INodeContainer, IEntryItemFactory
    {
        private readonly NTreeNode _treeNode;

        private readonly IModelInfo _modelInfo;

        private readonly IParametersContainerModuleHost _host;

        private bool _disposed;

        /// <summary>
        /// Each entry is one loaded container: the path its tags are written to, the tags as
        /// loaded, and the catalogs holding the current parameter values. Only AddContainerStorage
        /// fills this list.
        /// </summary>
        private readonly List<(string tagFilePath, ICollection<DescriptionItem> templateTags, ICollection<ParametersCatalog> catalogs)> _containerStorages;

        public RootNodeContainer(
            IModelInfo modelInfo,
            IParametersContainerModuleHost host)
        {
            this._treeNode = new TreeNodeEx(this, new NCommand[0]) {Text = GeneralResources.Properties.Resources.DeviceString};
            this._modelInfo = modelInfo;
            this._host = host;
            _containerStorages = new List<(string tagFilePath, ICollection<DescriptionItem> templateTags, ICollection<ParametersCatalog> catalogs)>();
        }

        //6.0 добавляем информацию по загруженному контейнеру
        public void AddContainerStorage(string workingFileName, IEnumerable<DescriptionItem> templateTags, IEnumerable<ParametersCatalog> catalogs)
        {
            // ToList materializes both sequences at call time, so later changes to the caller's
            // sequences do not alter what is stored here; a null sequence makes ToList throw
            // ArgumentNullException.
            _containerStorages.Add((workingFileName, templateTags.ToList(), catalogs.ToList()));
        }

        /// <inheritdoc/>
        public Control TopControl => null;

        /// <inheritdoc/>
        public Control Content => null;

        /// <inheritdoc/>
        public void UpdateTreeNodeText()
        {
        }

        /// <inheritdoc/>
        public void UpdateModelFromParameters(out string error)
        {
            // Nothing is copied back from parameters at the root, so the call always reports no
            // error.
            error = null;
        }

        /// <inheritdoc/>
        public NTreeNode GetTreeNode()
        {
            return this._treeNode;
        }

        /// <inheritdoc/>
        public IModelInfo GetModelInfo()
        {
            return this._modelInfo;
        }

        /// <inheritdoc/>
        public void ValidateData()
        {
            // no business rules to validate here
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Repeated calls return here, so the tree node is disposed only once.
            if (this._disposed)
            {
                return;
            }

            this._treeNode.Dispose();
            this._disposed = true;
        }

        /// <summary>
        /// Lazy iterator: no comparison runs until enumeration starts, and each enumeration repeats
        /// the work with a fresh list of models.
        /// </summary>
        public IEnumerable<IEntryItem> CreateEntryItems()
        {
            var modelModels = new List<IModelInfo>();
            foreach (var (tagFilePath, templateTags, catalogs) in _containerStorages)
            {
                // Tags are rebuilt from the template and then overwritten with catalog values, so
                // the comparison below is between the loaded state and the current one.
                var containerTags = templateTags.Clone().ToList();
                containerTags.UpdateFromParameterCatalogs(catalogs);
                var nodeDifferences = templateTags.GetDescriptorNodeDifferences(containerTags).ToList();
                // An unchanged container yields no file item and adds no model.
                if (nodeDifferences.Count == 0)
                {
                    continue;
                }
                yield return new FileEntryItem(tagFilePath, DescriptionItemSerializer.Serialize(containerTags).ToArray());
                modelModels.Add(new DescriptionItemStoredModel(containerTags.GetContainerName(), nodeDifferences));
            }
            // The single store-model item comes after all file items and only if at least one
            // container changed. For example, three stored containers with one changed give one
            // file item followed by one store item holding one model.
            if (modelModels.Count > 0)
            {
                yield return new StoreModelEntryItem(modelModels, _host);
            }
        }
    }
}
