using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Репозиторий изображений устройств.
    /// </summary>
    public interface IDeviceImageRepository
    {
        /// <summary>
        /// Загружает все изображения.
        /// </summary>
        /// <returns>Изображения.</returns>
        IEnumerable<IDeviceImage> LoadAll();

        /// <summary>
        /// Определяет содержит ли хранилище хотя бы одно изображение.
        /// </summary>
        /// <returns>Определяет содержит ли хранилище хотя бы одно изображение.</returns>
        bool ContainsAnyImage();
    }
}
