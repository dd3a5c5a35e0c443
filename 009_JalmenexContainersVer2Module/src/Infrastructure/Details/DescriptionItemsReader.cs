/*
 * Reads description items from a file on disk: ReadFromFile opens the file for reading and hands
 * the stream to the injected serializer, returning what it deserializes.
 */
using System.Xml.Serialization;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details;

internal class DescriptionItemsReader : IDescriptionItemsReader
{
    private readonly IDescriptionItemSerializer _descriptionItemSerializer;

    internal DescriptionItemsReader(IDescriptionItemSerializer descriptionItemSerializer)
    {
        _descriptionItemSerializer = descriptionItemSerializer;
    }

    public IEnumerable<DescriptionItem> ReadFromFile(string fileName)
    {
        // The stream is disposed when the method returns, so the returned items must already have
        // been read from it by then.
        using var fileReader = File.OpenRead(fileName);
        return _descriptionItemSerializer.Deserialize(fileReader);
    }
}
