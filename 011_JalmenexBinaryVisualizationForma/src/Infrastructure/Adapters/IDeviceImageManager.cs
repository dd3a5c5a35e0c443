using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public interface IDeviceImageManager
    {
        /// <summary>
        /// Возвращает id привязанного изображения.
        /// Возвращает null если изображение не найдено.
        /// </summary>
        ushort? GetImageId(string imageHash);

        void AddDeviceImage(IDeviceImage image, ushort imageId);
        /// <summary>
        /// Clears all image bindings, so ids from before are no longer found.
        /// </summary>
        void Clear();
    }
}
