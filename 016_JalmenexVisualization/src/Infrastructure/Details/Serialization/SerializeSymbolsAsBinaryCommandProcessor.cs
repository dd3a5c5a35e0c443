/*
 * Writes the visualization tree with BinaryFormatter. The SerializationVer1Service object is
 * written to the stream first, and then that service writes the tree into the same stream, so a
 * reader must take them back in that order.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Entities;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization;

public sealed class SerializeSymbolsAsBinaryCommandProcessor : ISerializeCommandProcessor
{
    internal SerializeSymbolsAsBinaryCommandProcessor()
    {
    }

    public IEnumerable<byte> Handle(SerializeCommand command)
    {
        var binaryFormatter = new BinaryFormatter();
        using var memoryStream = new MemoryStream();
        var serializationService = new VisualizationTree.SerializationVer1Service();
        binaryFormatter.Serialize(memoryStream, serializationService);
        serializationService.Serialize(binaryFormatter, memoryStream, (VisualizationTree)command.VisualizationTree);
        return memoryStream.ToArray();
    }
}
