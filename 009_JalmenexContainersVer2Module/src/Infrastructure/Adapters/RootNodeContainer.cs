/*
 * Serves as the device's root tree node: it has no view, no validation errors and no own
 * parameters. It gathers container storages, each pairing template tags with parameter catalogs,
 * through `AddContainerStorage`. On `Commit` it finds the values that the catalogs changed against
 * the template tags. It then has the host build store models from those changes and saves them all
 * for the device in one call. Storages must be added before `Commit` for their edits to be saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Ноду контейнера устройства.
    /// </summary>
    public sealed partial class RootNodeContainer : INodeContainer, ICommitUserChanges
    {
        /// <summary>
        /// Объект ноды.
        /// </summary>
        private readonly NTreeNode _treeNode;

        /// <summary>
        /// Информация о модели устройства.
        /// </summary>
        private readonly IModelInfo _modelInfo;

        /// <summary>
        /// Экземпляр устройства.
        /// </summary>
        private readonly Guid _deviceInstnaceUId;

        /// <summary>
        /// Интерфейс общения с модулем.
        /// </summary>
        private readonly IParametersContainerModuleHost _host;

        /// <summary>
        /// ХРанилище каталогов.
        /// </summary>
        private readonly List<(ICollection<DescriptionItem> TemplateTags, ICollection<ParametersCatalog> Catalogs
            )> _containerStorages;

        /// <summary>
        /// Имена контейнеров.
        /// </summary>
        private readonly List<string> _originallyModifiedContainerNames;

        /// <summary>
        /// Признак того, что объект был освобожден.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Used in `Commit` to clone template tags, so the originals stay as the baseline for
        /// comparison.
        /// </summary>
        private readonly IDescriptionItemSerializer _descriptionItemSerializer;

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="modelInfo">Информация о модели устройства.</param>
        /// <param name="deviceInstnaceUId">Экземпляр устройства.</param>
        /// <param name="host">Интерфейс общения с родительским модулем.</param>
        /// <param name="originallyModifiedContainerNames">Редактируемые контейнера.</param>
        public RootNodeContainer(IModelInfo modelInfo, Guid deviceInstnaceUId,
            IEnumerable<string> originallyModifiedContainerNames, IParametersContainerModuleHost host,
            IDescriptionItemSerializer descriptionItemSerializer)
        {
            // The node is created with this object as its owner and an empty command list,
            // captioned with the device resource text.
            _treeNode = new TreeNodeEx(this, new NCommand[0]) {Text = Resources.Device};
            _modelInfo = modelInfo;
            _deviceInstnaceUId = deviceInstnaceUId;
            _host = host;
            _containerStorages = new List<(ICollection<DescriptionItem> TemplateTags, ICollection<ParametersCatalog>
                Catalogs)>();
            // Copied into a list, so later changes to the caller's sequence are not seen here.
            _originallyModifiedContainerNames = originallyModifiedContainerNames.ToList();
            _descriptionItemSerializer = descriptionItemSerializer;
        }

        /// <summary>
        /// Добавляет хранилище контейнера.
        /// </summary>
        /// <param name="templateTags">Шаблонные теги.</param>
        /// <param name="catalogs">Параметры устройства.</param>
        public void AddContainerStorage(
            IEnumerable<DescriptionItem> templateTags, IEnumerable<ParametersCatalog> catalogs)
        {
            // The lists hold the same catalog objects the caller passed, so edits made to those
            // catalogs later are still picked up by `Commit`.
            _containerStorages.Add((templateTags.ToList(), catalogs.ToList()));
        }

        /// <inheritdoc />
        public Control TopControl => null;

        /// <inheritdoc />
        public Control Content => null;

        /// <inheritdoc />
        public void UpdateTreeNodeText()
        {
        }

        /// <inheritdoc />
        public void UpdateModelFromParameters(out string error)
        {
            // The root node has no parameters of its own, so there is never an error to report.
            error = null;
        }

        /// <inheritdoc />
        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }

        /// <inheritdoc />
        public IModelInfo GetModelInfo() => _modelInfo;

        /// <inheritdoc />
        public ValidationResult ValidateData() => ValidationResult.Success;

        /// <inheritdoc />
        public void Dispose()
        {
            // Repeated calls return early, so the tree node is disposed only once.
            if (_disposed)
            {
                return;
            }

            _treeNode.Dispose();

            _disposed = true;
        }

        /// <inheritdoc />
        public void Commit()
        {
            // Store models from all storages are gathered first and saved together at the end.
            var storeModels = new List<IModelInfo>();

            foreach ((ICollection<DescriptionItem> templateTags, ICollection<ParametersCatalog> catalogs) in
                _containerStorages)
            {
                // The clone is updated, while the original tags stay untouched for the comparison.
                var editableTemplateTags = templateTags.Clone(_descriptionItemSerializer).ToList();
                // Copies the current catalog values into the cloned tags.
                editableTemplateTags.UpdateFromParameterCatalogs(catalogs);

                // Comparing original and updated tags leaves only the changed values as parameter
                // id, property name and value.
                var changedValues = templateTags.GetDescriptorNodeDifferences(editableTemplateTags).ToList();

                // Each storage yields its own store models, named after the container taken from
                // the updated tags.
                storeModels.AddRange(_host.CreateStoreModels(changedValues.Select(item =>
                        new DescriptionNodeValueData(item.ParameterId, item.PropertyName, item.Value)),
                    editableTemplateTags.GetContainerName(), _originallyModifiedContainerNames,
                    _deviceInstnaceUId).ToList());
            }

            // Called once per commit, even when no storage produced any changes.
            _host.SaveContainerStoreModels(storeModels, _deviceInstnaceUId);
        }
    }
}
