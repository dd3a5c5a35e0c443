using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    /// <summary>
    /// Ссылка на отображаемое графическое изображения и его размер.
    /// </summary>
    public sealed class ImageResourceData : VisualizationResourceData
    {
        /// <summary>
        /// Создает объект <see cref="ImageResourceData"/>.
        /// </summary>
        /// <param name="imagePath">Путь к файлу иллюстрации.</param>
        /// <param name="width">Ширина объекта изображения.</param>
        /// <param name="height">Высота объекта изображения.</param>
        /// <param name="dataBytes">Бинарные данные для текущего изображения.</param>
        /// <param name="hash">Хеш изображения.</param>
        public ImageResourceData(string imagePath, int width, int height, byte[] dataBytes, string hash)
        {
            // Width and Height are ints and are not checked against DataBytes. The byte array is
            // kept by reference. Path and hash are not checked for null. Type is always Image for
            // this class.
            ImagePath = imagePath;
            Width = width;
            Height = height;
            DataBytes = dataBytes;
            Hash = hash;
        }

        /// <inheritdoc/>
        public override VisualizationResourceType Type => VisualizationResourceType.Image;

        /// <summary>
        /// Путь к графическому файлу иллюстрации.
        /// </summary>
        /// <value>Путь к файлу иллюстрации.</value>
        public string ImagePath { get; }

        /// <summary>
        /// Ширина графического файла иллюстрации.
        /// </summary>
        /// <value>Ширина иллюстрации.</value>
        public int Width { get; }

        /// <summary>
        /// Высота графического файла иллюстрации.
        /// </summary>
        /// <value>Высота иллюстрации.</value>
        public int Height { get; }

        /// <summary>
        /// Бинарные данные изображения.
        /// </summary>
        /// <value>Массив данных графического файла иллюстрации.</value>
        public byte[] DataBytes { get; }

        /// <summary>
        /// Хеш изображения.
        /// </summary>
        /// <value>Хеш графического файла иллюстрации.</value>
        public string Hash { get; }
    }
}
