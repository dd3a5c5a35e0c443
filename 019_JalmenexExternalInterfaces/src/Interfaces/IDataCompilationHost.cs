/*
 * Host for building and loading a project: builds asynchronously through a programming controller,
 * loads configuration into a device, and supplies firmware, versions, names and type converters.
 */
using System.IO;
using System.Threading.Tasks;
using TransportLevel.Interfaces;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDataCompilationHost : IAddOnHost
    {
        Task BuildProjectAsync(IProgrammingController programmingController, IMessageStreamOut streamOut);
        void LoadProjectConfiguration(IDeviceCommunication deviceCommunication, IConfigurationLoader configurationLoader);
        ITypeValueConverter GetTypeValueConverter(System.Type type);
        ushort GetLoaderDeviceVersion();
        ushort GetLoaderVersion();
        Stream GetFirmware();
        string GetDeviceName();
        string GetDevValue();
        string GetFirmwareVersion();
        /// <summary>
        /// Nullable, so callers must handle null as well as true and false.
        /// </summary>
        bool? UseProgramProtection ();
    }
}
