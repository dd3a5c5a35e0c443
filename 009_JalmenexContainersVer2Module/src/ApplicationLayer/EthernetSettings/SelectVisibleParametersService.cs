/*
 * Returns a catalog's own parameters followed by those of all its nested catalogs, as one deferred
 * sequence that is only evaluated when enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings
{
    internal class SelectVisibleParametersService
    {
        public IEnumerable<Parameter> SelectByDeviceDescription(ParametersCatalogModel catalogModel)
        {
            return catalogModel.Catalog.GetParameters()
                .Concat(catalogModel.Catalog.GetAllNestedCatalogs().SelectMany(item => item.GetParameters()));
        }
    }
}
