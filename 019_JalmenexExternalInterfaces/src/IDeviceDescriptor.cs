using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Предоставляет методы для получении описания устройства
    /// </summary>
    public interface IDeviceDescriptor
    {
        /// <summary>
        /// Returns the description of the device.
        /// </summary>
        DeviceDescription GetDeviceDescription();
    }
}
