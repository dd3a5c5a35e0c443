using System;
using VisualizationContext.Messages;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// Exposes a DisplayDescriptor through IDisplayDescriptor; every value except the package
    /// location is read live from the wrapped descriptor.
    /// </summary>
    internal class DisplayDescriptorWrapper : IDisplayDescriptor
    {
        /// <summary>
        /// Never null after construction, so the forwarding properties need no null checks.
        /// </summary>
        private readonly DisplayDescriptor _displayDescriptor;
        /// <summary>
        /// Создатель
        /// </summary>
        public DisplayDescriptorWrapper(DisplayDescriptor displayDescriptor, string devicePackageLocation)
        {
            // Fails at construction rather than on the first property read.
            _displayDescriptor = displayDescriptor ?? throw new ArgumentNullException("displayDescriptor");
            // Stored as given; null or empty is not rejected here.
            DevicePackageLocation = devicePackageLocation;
        }
        /// <summary>
        /// Высота
        /// </summary>
        public int Height => _displayDescriptor.Height;

        /// <summary>
        /// Ширина
        /// </summary>
        public int Width => _displayDescriptor.Width;
        /// <summary>
        /// Кодстраница
        /// </summary>
        public int CodePage => _displayDescriptor.CodePage;
        /// <summary>
        /// Артефакт с ресурсами визуализации
        /// </summary>
        public string ResourceVisualObjects => _displayDescriptor.ResourceVisualObjects;
        /// <summary>
        /// Дополнительный параметр, с помощью которого конфигурируется связь
        /// с отображением(например, для портов VRTSP и TELNET указанием пути
        /// с дополнительными динамическими параметрами, которые могут
        /// конфигурироваться пользователем- см.п.3.7)
        /// </summary>
        public string AdditionalConfigurationFile => _displayDescriptor.AdditionalConfigurationFile;
        /// <summary>
        /// Шинный адрес файла визуализации.
        /// </summary>
        public ushort VisualizationFileModBusAddress => _displayDescriptor.VisualizationFileModBusAddress;
        /// <summary>
        /// Шинный адрес файла ресурсов изображений.
        /// </summary>
        public ushort VisualizationResourcesFileModBusAddress =>
            _displayDescriptor is ScreenDisplayDescriptor
                ? ((ScreenDisplayDescriptor)_displayDescriptor).VisualizationResourcesFileModBusAddress
                : throw new NotImplementedException(nameof(VisualizationResourcesFileModBusAddress));
        /// <summary>
        /// Адрес файла ресурсов изображений в устройстве.
        /// </summary>
        public uint VisualizationResourcesFileAddress => _displayDescriptor is ScreenDisplayDescriptor
                ? ((ScreenDisplayDescriptor)_displayDescriptor).VisualizationResourcesFileAddress
                : throw new NotImplementedException(nameof(VisualizationResourcesFileAddress));

        /// <summary>
        /// Путь к пакету устройства
        /// </summary>
        public string DevicePackageLocation { get; }
    }
}
