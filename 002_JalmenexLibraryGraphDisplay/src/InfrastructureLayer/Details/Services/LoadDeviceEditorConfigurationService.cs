using System;
using System.IO;
using System.Xml.Serialization;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services
{
    /// <summary>
    /// Сервис, обеспечивающий возможность загрузки конфигурации редактора устройства из файла.
    /// </summary>
    internal class LoadDeviceEditorConfigurationService : ILoadDeviceEditorConfigurationService
    {
        /// <summary>
        /// Загружает конфигурацию из файла.
        /// </summary>
        /// <param name="configurationFilePath">Путь к файлу конфигурации.</param>
        /// <returns>Конфигурацию редактора устройства.</returns>
        /// <exception cref="ArgumentException">Возникает если путь не задан.</exception>
        public DeviceEditorConfiguration LoadFromFile(string configurationFilePath)
        {
            // Whitespace-only paths are rejected along with null and empty ones, so the caller
            // gets the resource message instead of a file system error.
            if (string.IsNullOrWhiteSpace(configurationFilePath))
            {
                throw new ArgumentException(Resources.ErrorNoScreenConfiguration);
            }

            var encoder = new XmlSerializer(typeof(DeviceEditorConfiguration));
            // FileMode.Open never creates a file: a missing path throws FileNotFoundException. The
            // stream is disposed after deserialization returns.
            using var readStream = new FileStream(configurationFilePath, FileMode.Open, FileAccess.Read);
            return (DeviceEditorConfiguration)encoder.Deserialize(readStream);
        }
    }
}
