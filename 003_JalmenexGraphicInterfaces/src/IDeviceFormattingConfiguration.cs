using System.Text;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Конфигурация форматирования для устройства.
    /// </summary>
    public interface IDeviceFormattingConfiguration
    {

        /// <summary>
        /// Имеет ли ZOrder прямую последовательность.
        /// </summary>
        bool ZOrderIsDirect { get; }

        /// <summary>
        /// Путь к шаблону контейнера с графическими объектами.
        /// </summary>
        string VisualizationContainerTemplatePath { get; }

        /// <summary>
        /// Путь к контейнеру с графическими объектами.
        /// </summary>
        string VisualizationContainerPath { get; }

        /// <summary>
        /// Кодировка.
        /// </summary>
        Encoding Encoding { get; }

        /// <summary>
        /// Версия устройства.
        /// </summary>
        int Version { get; }

        /// <summary>
        /// Отображение на устройстве.
        /// </summary>
        string DisplayType { get; }
    }
}
