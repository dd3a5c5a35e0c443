/*
 * Declares the resources a replication build draws on: device and algorithm file names, firmware
 * version and stream, loader versions and project configuration loading.
 */
using System.IO;
using Jalmenex.ExternalInterfaces;

namespace ReplicationAddOn.Interfaces
{
  public interface IResourceData
  {
    string AlgorithmFileName { get; set; }
    string DeviceName { get; set; }
    string FirmwareVersion { get; }
    void LoadProjectConfiguration(IDeviceCommunication deviceCommunication, IConfigurationLoader configurationLoader);
    string GetDevValue();
    ushort GetLoaderVersion();
    ushort GetLoaderDeviceVersion();
    Stream GetFirmware();
    Stream GetAlgorithmDescription();
  }
}
