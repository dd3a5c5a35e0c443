/*
 * Groups ParametersCatalog objects in memory by device instance id. Add appends to that device's
 * list and creates the list on first use. GetByDeviceInstanceUId returns the list, or an empty
 * sequence for an unknown id.
 */
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    internal sealed class ParameterCatalogRepository : IParameterCatalogRepository
    {
        private readonly Dictionary<Guid, List<ParametersCatalog>> _catalogs = new Dictionary<Guid, List<ParametersCatalog>>();

        public void Add(ParametersCatalog catalog, Guid deviceInstanceUId)
        {
            if (!_catalogs.TryGetValue(deviceInstanceUId, out List<ParametersCatalog> deviceCatalogs))
            {
                deviceCatalogs = new List<ParametersCatalog>();
                _catalogs.Add(deviceInstanceUId, deviceCatalogs);
            }

            // Duplicates are not filtered, so adding the same catalog twice lists it twice.
            deviceCatalogs.Add(catalog);
        }

        public IEnumerable<ParametersCatalog> GetByDeviceInstanceUId(Guid deviceInstanceUId)
        {
            // Returns the stored list itself, so catalogs added later appear through an earlier
            // result.
            return _catalogs.TryGetValue(deviceInstanceUId, out List<ParametersCatalog> catalogs) ?
                catalogs : Enumerable.Empty<ParametersCatalog>();
        }
    }
}
