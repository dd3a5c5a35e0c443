/*
 * Stores a device model as a template through the repository. The constructor rejects a null
 * repository, and Save adds nothing beyond the repository call.
 */
using Jalmenex.InterfaceRs485.Models;
using System;

namespace Jalmenex.InterfaceRs485.Application;

internal sealed class SaveDeviceTemplateService
{
    private readonly IDeviceTemplateRepository _deviceTemplateRepository;

    public SaveDeviceTemplateService(IDeviceTemplateRepository deviceTemplateRepository)
    {
        _deviceTemplateRepository = deviceTemplateRepository ?? throw new ArgumentNullException(nameof(deviceTemplateRepository));
    }

    public void Save(BaseRs485DeviceModel model)
    {
        _deviceTemplateRepository.Store(model);
    }
}
