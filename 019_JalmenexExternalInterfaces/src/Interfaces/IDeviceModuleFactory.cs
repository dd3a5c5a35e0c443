/*
 * Creates a device module from a hardwareDev string and a module host.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleFactory
    {
        IModule CreateDeviceModule (string hardwareDev, IModuleHost host);
    }
}
