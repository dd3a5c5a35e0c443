using Jalmenex.InterfaceRs485.Models;

namespace Jalmenex.InterfaceRs485;

/// <summary>
/// Keeps device templates: a stored device comes back as a new device model.
/// </summary>
internal interface IDeviceTemplateRepository
{
    void Store(BaseRs485DeviceModel model);

    IEnumerable<BaseRs485DeviceModel> LoadAll();
}
