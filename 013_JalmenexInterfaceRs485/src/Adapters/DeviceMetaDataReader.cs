/*
 * Reads a device's metadata header, either from a zip archive stream by asking Zipper for the
 * section named by MetaDataSectionName, or from a stream that already holds the JSON. Both paths
 * end in the shared Deserialize, which parses a DeviceMetaDataStoreModel and wraps the snapshot it
 * builds in DeviceMetaData. Requests for any component type other than Device go to the optional
 * next reader in the chain, or throw InvalidOperationException when there is none. The store model
 * converts between the snapshot and its JSON form, with dates kept as DateTime.ToBinary longs.
 */
using System.Text.Json;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.Models;

namespace Jalmenex.InterfaceRs485.Adapters
{
    /// <summary>
    ///     Считывает заголовок Устройства.
    /// </summary>
    /// <param name="next">Для считывания чужих Метаданных.</param>
    public sealed class DeviceMetaDataReader(IMetaDataReader? next = null) : IMetaDataReader
    {
        /// <summary>
        /// Section name for the metadata inside a template archive, used by both the async zip path
        /// and ReadStoreModel.
        /// </summary>
        internal const string MetaDataSectionName = "MetaData";
        private readonly IMetaDataReader? _next = next;

        public async Task<ComponentMetaDataBase> ReadFromZipStreamAsync(Stream stream, ComponentTypesEnum componentType)
        {
            // Only Device is handled here, so several readers can be chained, each passing on the
            // types it does not own.
            if (componentType != ComponentTypesEnum.Device)
            {
                return _next is not null
                    ? await _next.ReadFromZipStreamAsync(stream, componentType)
                    : throw new InvalidOperationException();
            }

            using var metaDataStream = new MemoryStream();

            // Decompression is synchronous, so it runs on a pool thread to keep the caller's
            // thread free.
            await Task.Run(() => Zipper.Decompress(stream, metaDataStream, MetaDataSectionName));

            return await Deserialize(metaDataStream);
        }

        public async Task<ComponentMetaDataBase> ReadFromStreamAsync(Stream stream, ComponentTypesEnum componentType)
        {
            if (componentType != ComponentTypesEnum.Device)
            {
                return _next is not null
                    ? await _next.ReadFromStreamAsync(stream, componentType)
                    : throw new InvalidOperationException();
            }

            // A seekable stream is rewound so JSON already read or just written is parsed from its
            // first byte; a non-seekable stream is read from wherever it stands.
            if (stream.CanSeek)
                stream.Seek(0, SeekOrigin.Begin);

            return await Deserialize(stream);
        }

        private static async Task<ComponentMetaDataBase> Deserialize(Stream stream)
        {
            // A document that is the JSON literal null deserializes to null and is turned into
            // InvalidOperationException rather than returned.
            var model = await JsonSerializer.DeserializeAsync<DeviceMetaDataStoreModel>(stream) ??
                        throw new InvalidOperationException();

            return new DeviceMetaData(model.CreateDeviceMetaData());
        }

        /// <summary>
        /// Synchronous variant that returns the raw store model instead of DeviceMetaData; it reads
        /// the whole decompressed section into a string before parsing.
        /// </summary>
        internal DeviceMetaDataStoreModel ReadStoreModel(Stream stream)
        {
            using var memoryStream = new MemoryStream();

            Zipper.Decompress(stream, memoryStream, MetaDataSectionName);

            using var reader = new StreamReader(memoryStream);
            var toDeserialize = reader.ReadToEnd();

            return JsonSerializer.Deserialize<DeviceMetaDataStoreModel>(toDeserialize) ??
                   throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// JSON shape of the device metadata, converted to and from DeviceMetaDataSnapshot.
    /// </summary>
    internal sealed class DeviceMetaDataStoreModel
    {
        public string Name { get; init; } = default!;

        public Guid UniqueId { get; init; }

        public Guid ModificationId { get; init; }

        public string GroupName { get; init; } = default!;

        public string Author { get; init; } = default!;

        public string Description { get; init; } = default!;

        public string[] Tags { get; init; } = default!;

        /// <summary>
        /// Stored as DateTime.ToBinary, which packs ticks together with DateTimeKind, so FromBinary
        /// restores both.
        /// </summary>
        public long ModificationDateTime { get; init; }

        public long CreationDateTime { get; init; }

        public VariableMetaDataStoreModel[] VariableMetaDataModels { get; init; } = default!;

        /// <summary>
        /// Copies the snapshot's component header and converts each variable through
        /// VariableMetaDataStoreModel.From, materializing tags and variables into arrays.
        /// </summary>
        internal static DeviceMetaDataStoreModel From(DeviceMetaDataSnapshot snapshot)
        {
            return new DeviceMetaDataStoreModel
            {
                Name = snapshot.ComponentMetaData.Name,
                UniqueId = snapshot.ComponentMetaData.UniqueId,
                Description = snapshot.ComponentMetaData.Description,
                Author = snapshot.ComponentMetaData.Author,
                CreationDateTime = snapshot.ComponentMetaData.CreationDateTime.ToBinary(),
                GroupName = snapshot.ComponentMetaData.GroupName,
                ModificationDateTime = snapshot.ComponentMetaData.ModificationDateTime.ToBinary(),
                ModificationId = snapshot.ComponentMetaData.ModificationId,
                Tags = snapshot.ComponentMetaData.Tags.ToArray(),
                VariableMetaDataModels = snapshot.Variables.Select(VariableMetaDataStoreModel.From).ToArray()
            };
        }

        /// <summary>
        /// Rebuilds the snapshot, decoding both dates with DateTime.FromBinary; the variable
        /// sequence is a deferred Select, so each enumeration creates new DeviceMetaDataVariable
        /// objects.
        /// </summary>
        public DeviceMetaDataSnapshot CreateDeviceMetaData()
        {
            return new DeviceMetaDataSnapshot(
                new ComponentMetaDataSnapshot(Name, UniqueId, ModificationId, GroupName, Author, Description, Tags,
                    DateTime.FromBinary(ModificationDateTime), DateTime.FromBinary(CreationDateTime), null),
                VariableMetaDataModels.Select(item => item.CreateDeviceMetaDataVariable()));
        }
    }
}
