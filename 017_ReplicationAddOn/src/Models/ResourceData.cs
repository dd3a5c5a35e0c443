/*
 * Implements the resource contract mostly by forwarding each call to the compilation host given at
 * construction. Only the device name and the algorithm file name are held locally. The device name
 * is read from the host once, so later changes in the host are not seen here.
 */
using System.IO;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ReplicationAddOn.Interfaces;

namespace ReplicationAddOn.Models
{
  internal sealed class ResourceData : IResourceData
  {
    private readonly IDataCompilationHost _compilationHost;
    private string _algorithmFileName;
    private string _deviceName;

    public ResourceData(IDataCompilationHost compilationHost)
    {
      _compilationHost = compilationHost;
      // The value is copied from the host once; the DeviceName setter overwrites only this local
      // copy, never the host.
      _deviceName = compilationHost.GetDeviceName();
    }

    public string DeviceName
    {
      get
      {
        return this._deviceName;
      }
      set
      {
        this._deviceName = value;
      }
    }

    public string FirmwareVersion
    {
      get
      {
        // Read from the host on every access rather than cached.
        return this._compilationHost.GetFirmwareVersion();
      }
    }

    public string AlgorithmFileName
    {
      get
      {
        return this._algorithmFileName;
      }
      set
      {
        this._algorithmFileName = value;
      }
    }

    public Stream GetAlgorithmDescription()
    {
      // A null or empty name gives null instead of a stream, so callers must check. A set name is
      // opened for reading, the caller owns and disposes the stream, and File.OpenRead throws if
      // the file is missing.
      if (string.IsNullOrEmpty(this._algorithmFileName))
        return null;
      return File.OpenRead(this._algorithmFileName);
    }

    public ushort GetLoaderDeviceVersion()
    {
      return this._compilationHost.GetLoaderDeviceVersion();
    }

    public ushort GetLoaderVersion()
    {
      return this._compilationHost.GetLoaderVersion();
    }

    public Stream GetFirmware()
    {
      return this._compilationHost.GetFirmware();
    }

    public string GetDevValue()
    {
      return this._compilationHost.GetDevValue();
    }

    public void LoadProjectConfiguration(IDeviceCommunication deviceCommunication, IConfigurationLoader configurationLoader)
    {
      this._compilationHost.LoadProjectConfiguration(deviceCommunication, configurationLoader);
    }
  }
}
