/*
 * Reads a device editor configuration by XML-deserializing the file at the given path. A blank
 * path throws ArgumentException with a resource message, and a missing file or bad XML surfaces as
 * the exception from FileStream or XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services;

internal class LoadDeviceEditorConfigurationService : ILoadDeviceEditorConfigurationService
{
    public DeviceEditorConfiguration LoadFromFile(string configurationFilePath)
    {
        if (string.IsNullOrWhiteSpace(configurationFilePath))
        {
            throw new ArgumentException(Properties.Resources.ErrorNoScreenConfiguration);
        }

        var serializer = new XmlSerializer(typeof(DeviceEditorConfiguration));

        using (var reader = new FileStream(configurationFilePath, FileMode.Open, FileAccess.Read))
        {
            return (DeviceEditorConfiguration)serializer.Deserialize(reader);
        }
    }
}
