using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Содержит данные изображения.
    /// </summary>
    public interface IImageDataProperty
    {
        /// <summary>
        /// Получает список хэшей (как бы по их содержимому) всех изображений.
        /// </summary>
        /// <returns>Список хэшей.</returns>
        IEnumerable<string> GetImageHashes();
    }
}
