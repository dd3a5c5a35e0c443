using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.EditrosConfigurations
{
    /// <summary>
    /// Конфигурация редактора отображения устройства (читается из дополнительного файла конфигурации).
    /// </summary>
    public abstract class DeviceEditorConfiguration
    {
    }

    /// <summary>
    /// Конфигурация редактора графического экрана: кнопки устройства.
    /// </summary>
    public sealed class GraphicScreenEditorConfiguration(IReadOnlyList<DeviceButtonConfiguration> deviceButtons) : DeviceEditorConfiguration
    {
        public IReadOnlyList<DeviceButtonConfiguration> DeviceButtons { get; } = deviceButtons;
    }

    /// <summary>
    /// Кнопка устройства: номер на устройстве, подпись, изображение и роль в симуляции.
    /// </summary>
    public sealed class DeviceButtonConfiguration(int id, string text, string imagePath, Button button)
    {
        public int Id { get; } = id;
        public string Text { get; } = text;
        public string ImagePath { get; } = imagePath;
        public Button Button { get; } = button;
    }
}
