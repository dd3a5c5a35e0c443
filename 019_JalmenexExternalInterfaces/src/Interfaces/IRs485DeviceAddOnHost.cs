/*
 * Add-on host for an RS-485 device: shows messages and returns the device info.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IRs485DeviceAddOnHost : IAddOnHost, IShowingMessage
    {
        IRs485DeviceInfo GetDeviceInfo ();
    }
}
