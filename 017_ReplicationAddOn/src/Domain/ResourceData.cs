using System.IO;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;

namespace ReplicationAddOn.Domain
{
    /// <summary>
    /// What the utility writes beside the program: the host's firmware and loader data, the device description's
    /// settings, and the user's device name and algorithm file.
    /// </summary>
    public sealed class ResourceData
    {
        private readonly IDataCompilationHost _host;
        private readonly DeviceDescription _description;

        public ResourceData(IDataCompilationHost host, DeviceDescription description)
        {
            _host = host;
            _description = description;
            DeviceName = host.GetDeviceName();
        }

        public string DeviceName { get; set; }

        public string AlgorithmFileName { get; set; }

        public ushort LoaderDeviceVersion => _host.GetLoaderDeviceVersion();

        public ushort LoaderVersion => _host.GetLoaderVersion();

        public string FirmwareVersion => _host.GetFirmwareVersion();

        public string DevValue => _host.GetDevValue();

        public bool? UseProgramProtection => _host.UseProgramProtection();

        public byte[] FirmwareData
        {
            get
            {
                using (Stream firmware = _host.GetFirmware())
                using (var data = new MemoryStream())
                {
                    firmware.CopyTo(data);
                    return data.ToArray();
                }
            }
        }

        public string FirmwareAddress => (_description.DeviceFamily as ContainersVer2System)?.FirmwareAddress;

        public int DeviceContainersVersion => _description.DeviceFamily.VersionContainers;

        public int CodePage => _description.CodePage;

        public bool IsScpProtocolSupported => _description.IsScpProtocolSupported;

        /// <summary>
        /// Null when no algorithm file is chosen; the caller disposes the stream.
        /// </summary>
        public Stream GetAlgorithmDescription() =>
            string.IsNullOrEmpty(AlgorithmFileName) ? null : File.OpenRead(AlgorithmFileName);
    }
}
