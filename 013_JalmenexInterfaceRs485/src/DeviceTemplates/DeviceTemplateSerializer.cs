using System.IO.Compression;
using System.Text.Json;
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.StoreModels;
using Jalmenex.InterfaceRs485.Adapters;

namespace Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.Serialization;

internal interface IDeviceTemplateSerializer
{
    void Add(DeviceStoreModel model);

    IEnumerable<DeviceStoreModel> LoadAll();

    IEnumerable<byte> Serialize();

    void Deserialize(byte[][] templatesData);
}

/// <summary>
/// A template file is a zip archive: the "Template" entry holds the JSON list of the devices added,
/// and the "MetaData" entry the first one's metadata, which DeviceMetaDataReader reads alone.
/// Models accumulate: Serialize writes every model added or deserialized so far.
/// </summary>
internal sealed class DeviceTemplateSerializer : IDeviceTemplateSerializer
{
    private const string TemplateSectionName = "Template";

    private readonly List<DeviceStoreModel> _models = new();

    public void Add(DeviceStoreModel model) => _models.Add(model);

    public IEnumerable<DeviceStoreModel> LoadAll() => _models;

    public IEnumerable<byte> Serialize()
    {
        using var memory = new MemoryStream();

        using (var archive = new ZipArchive(memory, ZipArchiveMode.Create, true))
        {
            Write(archive, TemplateSectionName, _models);
            Write(archive, DeviceMetaDataReader.MetaDataSectionName, _models.First().MetaData);
        }

        return memory.ToArray();
    }

    /// <summary>
    /// Each item is one whole template file; an archive without a "Template" entry throws.
    /// </summary>
    public void Deserialize(byte[][] templatesData)
    {
        foreach (var data in templatesData)
        {
            using var archive = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
            using var stream = (archive.GetEntry(TemplateSectionName) ?? throw new InvalidOperationException()).Open();

            _models.AddRange(JsonSerializer.Deserialize<DeviceStoreModel[]>(stream) ?? throw new InvalidOperationException());
        }
    }

    private static void Write<T>(ZipArchive archive, string entryName, T value)
    {
        using var stream = archive.CreateEntry(entryName).Open();

        JsonSerializer.Serialize(stream, value);
    }
}
