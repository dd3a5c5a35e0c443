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
    /// Кнопка устройства: номер на устройстве, подпись и изображение.
    /// </summary>
    public sealed class DeviceButtonConfiguration(int id, string text, string imagePath)
    {
        public int Id { get; } = id;
        public string Text { get; } = text;
        public string ImagePath { get; } = imagePath;
    }
}
