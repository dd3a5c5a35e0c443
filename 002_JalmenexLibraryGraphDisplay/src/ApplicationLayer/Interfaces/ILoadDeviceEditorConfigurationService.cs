/*
 * Reads a device editor configuration from the file at the given path.
 */
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface ILoadDeviceEditorConfigurationService
    {
        DeviceEditorConfiguration LoadFromFile(string configurationFilePath);
    }
}
