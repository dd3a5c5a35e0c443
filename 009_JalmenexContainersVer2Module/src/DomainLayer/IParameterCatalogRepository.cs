/*
 * Keeps parameter catalogs per device instance; a lookup returns a sequence, so one device can
 * have several catalogs.
 */
using System;
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    public interface IParameterCatalogRepository
    {
        void Add(ParametersCatalog catalog, Guid deviceInstanceUId);

        IEnumerable<ParametersCatalog> GetByDeviceInstanceUId(Guid deviceInstanceUId);
    }
}
