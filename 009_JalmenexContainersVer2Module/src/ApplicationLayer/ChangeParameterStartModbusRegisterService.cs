/*
 * Recomputes the start Modbus register for every parameter of one device instance and reports the
 * parameters that changed. Catalogs are grouped by their auto-parameter settings, and the host
 * computes one register per group from the settings' start register and exp offset. Parameters
 * whose current register differs are updated in place, and each group with at least one change
 * raises its own StartModbusRegisterChangedEvent.
 */
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.ExternalInterfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer;

internal sealed class ChangeParameterStartModbusRegisterService
{
    private readonly IParameterCatalogRepository _catalogRepository;
    private readonly IParametersContainerModuleHost _host;

    public ChangeParameterStartModbusRegisterService(IParameterCatalogRepository catalogRepository, IParametersContainerModuleHost host)
    {
        _catalogRepository = catalogRepository;
        _host = host;
    }

    public void ChangeByDeviceInstanceId(Guid deviceInstanceUId)
    {
        IEnumerable<ParametersCatalog> parameterCatalogs = _catalogRepository.GetByDeviceInstanceUId(deviceInstanceUId);
        // Groups are formed by AutoParamSettings equality, so catalogs sharing equal settings
        // share one computed register.
        IEnumerable<IGrouping<AutoParamSettings, ParametersCatalog>> autoParamSettingsGroup = parameterCatalogs.GroupBy(item => item.AutoParamSettings);
        
        foreach (IGrouping<AutoParamSettings, ParametersCatalog> group in autoParamSettingsGroup)
        {
            AutoParamSettings autoParamSettings = group.Key;
            int startModbusRegister = _host.CalculateStartModbusRegister(
                new AutoParamData(autoParamSettings.StartModbusRegister, autoParamSettings.ExpOffset), deviceInstanceUId);

            // Only mismatched parameters are collected, so a group that is already in sync raises
            // no event.
            List<Parameter> parameters = group.SelectMany(item => item.GetParameters()).Where(
                item => item.StartModbusRegister != startModbusRegister).ToList();

            if (parameters.Count > 0)
            {
                foreach (var parameter in parameters) parameter.StartModbusRegister = startModbusRegister;

                // The event carries the UniqueId of each parameter updated in this group and no
                // other.
                DomainEvents.RaiseWithDeferredCreation<StartModbusRegisterChangedEvent>(() => new
                StartModbusRegisterChangedEvent(parameters.Select(item => item.UniqueId)));
            }
        }
    }
}
