/*
 * Persists edits to one Ethernet settings container as differences from its original description
 * items. Saving clones the originals, applies the catalog, keeps only changed values whose
 * parameters are not marked unchangeable, and hands them to the host. Loading clones the originals
 * again and overlays the stored values. Stored values come from the host, filtered by container
 * name, and are cached; the cache is refilled after each save. The AUTOPARAM node of the originals
 * supplies the auto parameter settings and the start Modbus register.
 */
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters.EthernetSettings
{
    internal class EthernetContainerRepository : DomainLayer.IEthernetContainerRepository
    {
        private readonly List<DescriptionItem> _originDescriptionItems;
        private readonly IParametersContainerModuleHost _host;
        private readonly Guid _deviceInstanceUId;
        private readonly Lazy<List<DescriptionNodeValue>> _storeModels;
        private readonly IDescriptionItemSerializer _descriptionItemSerializer;
        private readonly HashSet<int> _unchangeableParameters;

        public EthernetContainerRepository(
            IEnumerable<DescriptionItem> descriptionItems,
            Guid deviceInstanceUId,
            IParametersContainerModuleHost host,
            IDescriptionItemSerializer descriptionItemSerializer,
            IEnumerable<int> unchangeableParameters)
        {
            _deviceInstanceUId = deviceInstanceUId;
            _host = host;
            _descriptionItemSerializer = descriptionItemSerializer;
            // Saves and loads each work on a clone of these items, which keeps them as the
            // baseline for computing differences.
            _originDescriptionItems = descriptionItems.ToList();
            // Stored models are loaded on first use and cached; they are re-read after this
            // repository saves, but later saves by others are not re-read.
            _storeModels = new Lazy<List<DescriptionNodeValue>>(() => GetStoreModels().ToList());
            _unchangeableParameters = new HashSet<int>(unchangeableParameters);
        }

        public void StoreByParameterCatalog(ParametersCatalog catalog)
        {
            var modifiedDescriptionItems = _originDescriptionItems.Clone(_descriptionItemSerializer).ToList();
            modifiedDescriptionItems.UpdateFromParameterCatalogs(Enumerable.Repeat(catalog, 1));

            // Differences are taken against the originals, not against the last saved state, so
            // each save carries every value that differs from the description.
            var modifiedNodeValues = _originDescriptionItems
                .GetDescriptorNodeDifferences(modifiedDescriptionItems)
                .Where(item => !_unchangeableParameters.Contains(item.ParameterId))
                .ToList();

            string containerName = modifiedDescriptionItems.GetContainerName();
            var storeModels = _host
                .CreateStoreModels(
                    modifiedNodeValues.Select(item => new DescriptionNodeValueData(item.ParameterId, item.PropertyName, item.Value)),
                    containerName,
                    _storeModels.Value.Count > 0 ? Enumerable.Repeat(containerName, 1) : Enumerable.Empty<string>(),
                    _deviceInstanceUId)
                .ToList();

            _host.SaveContainerStoreModels(storeModels, _deviceInstanceUId);
            // The cache is cleared and refilled in place, so the Lazy keeps the same list object
            // and Load sees the new values.
            _storeModels.Value.Clear();
            _storeModels.Value.AddRange(GetStoreModels());
        }

        public IEnumerable<DescriptionItem> Load()
        {
            var modifiedDescriptionItems = _originDescriptionItems
                .Clone(_descriptionItemSerializer).ToList();
            // Without stored values, the result is a plain clone of the originals.
            if (_storeModels.Value.Count > 0)
            {
                modifiedDescriptionItems.UpdateDescriptorNodeValues(_storeModels.Value);
            }

            return modifiedDescriptionItems;
        }

        public AutoParamSettings GetAutoParamSettings()
        {
            // SingleOrDefault throws if there is more than one AUTOPARAM node and gives null when
            // there is none.
            var autoParamDescriptionItem = _originDescriptionItems.GetNodes("AUTOPARAM").SingleOrDefault();

            return AutoParamSettings.FromAutoParamDescriptionItem(autoParamDescriptionItem);
        }

        public int GetStartModbusRegister()
        {
            var autoParamDescriptionItem = _originDescriptionItems
                .GetNodes("AUTOPARAM")
                .SingleOrDefault();

            var autoParamSettings = GetAutoParamSettings();

            // Without an AUTOPARAM node the start register is 0, and the host is not asked.
            if (autoParamDescriptionItem == null)
            {
                return 0;
            }

            return _host.CalculateStartModbusRegister(
                new AutoParamData(autoParamSettings.StartModbusRegister, autoParamSettings.ExpOffset),
                _deviceInstanceUId);
        }

        private IEnumerable<DescriptionNodeValue> GetStoreModels()
        {
            string containerName = _originDescriptionItems.GetContainerName();
            // Container names are compared case-insensitively. Models of other types or other
            // containers are skipped, and the values of all matching models are concatenated. The
            // query is deferred until it is enumerated.
            return _host.LoadStoreModels(_deviceInstanceUId)
                .OfType<IContainerModel>()
                .Where(item => string.Equals(item.ContainerName, containerName, StringComparison.InvariantCultureIgnoreCase))
                .SelectMany(item => item.GetValues());
        }
    }
}
