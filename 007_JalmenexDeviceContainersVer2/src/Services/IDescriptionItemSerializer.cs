using System.Collections.Generic;
using System.FastExtensions;
using System.IO;
using System.Threading.Tasks;

namespace Jalmenex.DeviceContainersVer2.Services
{
    /// <summary>
    /// Задает абстракцию сериализации объектов <see cref="DescriptionItem"/>.
    /// </summary>
    public interface IDescriptionItemSerializer
    {
        /// <summary>
        /// Десериализует поток байт и создаёт на его основе коллекцию типа <see cref="DescriptionItem"/>.
        /// </summary>
        /// <param name="stream">Поток, хранящий байты коллекции.</param>
        /// <returns>Коллекция объектов <see cref="DescriptionItem"/>.</returns>
        IEnumerable<DescriptionItem> Deserialize(Stream stream);

        /// <summary>
        /// Асинхронно десериализует поток байт и создаёт на его основе коллекцию типа <see cref="DescriptionItem"/>.
        /// </summary>
        /// <param name="stream">Поток, хранящий байты коллекции.</param>
        /// <returns>Коллекция объектов <see cref="DescriptionItem"/>.</returns>
        Task<IEnumerable<DescriptionItem>> DeserializeAsync(Stream stream);

        /// <summary>
        /// Сериализует коллекцию объектов <see cref="DescriptionItem"/> в поток байт.
        /// </summary>
        /// <param name="tags">Коллекция объектов <see cref="DescriptionItem"/>.</param>
        /// <returns>Коллекция байт.</returns>
        IEnumerable<byte> Serialize(IEnumerable<DescriptionItem> tags);
    }
}
