using System.Text;
using System.Xml.Serialization;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.EditrosConfigurations
{
    /// <summary>
    /// Конфигурация редактора отображения устройства (читается из дополнительного файла конфигурации):
    /// и то, как визуализация форматируется для устройства.
    /// </summary>
    [XmlInclude(typeof(GraphicScreenEditorConfiguration)), XmlInclude(typeof(Classes.SlotsConfiguration))]
    public abstract class DeviceEditorConfiguration : IDeviceFormattingConfiguration
    {
        public bool ZOrderIsDirect { get; set; }

        public string VisualizationContainerTemplatePath { get; set; }

        public string VisualizationContainerPath { get; set; }

        public int CodePage { get; set; } = 1251;

        [XmlIgnore]
        public Encoding Encoding => Encoding.GetEncoding(CodePage);

        public int Version { get; set; }

        public string DisplayType { get; set; }
    }

    /// <summary>
    /// Конфигурация редактора графического экрана: кнопки устройства.
    /// </summary>
    public sealed class GraphicScreenEditorConfiguration : DeviceEditorConfiguration
    {
        public List<DeviceButtonConfiguration> DeviceButtons { get; set; } = new();
    }

    /// <summary>
    /// Кнопка устройства: номер на устройстве, подпись, изображение и роль в симуляции.
    /// </summary>
    public sealed class DeviceButtonConfiguration
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public string ImagePath { get; set; }
        public Button Button { get; set; }
    }
}
