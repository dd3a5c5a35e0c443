namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Каринка устройства.
    /// </summary>
    public interface IDeviceImage
    {

        /// <summary>
        /// Данные изображения.
        /// </summary>
        byte[] ImageData { get; }

        /// <summary>
        /// Ширина.
        /// </summary>
        int Width { get; }
        
        /// <summary>
        /// Высота.
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Хэш изображения для именование файла.
        /// </summary>
        string Hash { get; }
    }
}
