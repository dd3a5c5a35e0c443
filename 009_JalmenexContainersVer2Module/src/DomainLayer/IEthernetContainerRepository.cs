/*
 * Stores a parameter catalog into the Ethernet container and loads back its description items,
 * auto-parameter settings and start register.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    public interface IEthernetContainerRepository
    {
        void StoreByParameterCatalog(ParametersCatalog catalog);

        IEnumerable<DescriptionItem> Load();

        AutoParamSettings GetAutoParamSettings();

        /// <summary>
        /// ApplySettingsService uses this as the base register of the apply parameter.
        /// </summary>
        int GetStartModbusRegister();
    }
}
