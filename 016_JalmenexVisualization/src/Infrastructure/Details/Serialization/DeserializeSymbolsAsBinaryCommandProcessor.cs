/*
 * Restores a visualization tree from the binary data in a deserialize command, using the first
 * object in the stream to choose which serialization service reads the rest.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Entities;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization;

public sealed class DeserializeSymbolsAsBinaryCommandProcessor : IDeserializeCommandProcessor
{
    internal DeserializeSymbolsAsBinaryCommandProcessor()
    {
    }

    public void Handle(DeserializeCommand command)
    {
        var binaryFormatter = new BinaryFormatter { Binder = new ProjectSerializationBinder() };
        using var inputStream = new MemoryStream(command.SerializedData);
        if (binaryFormatter.Deserialize(inputStream) is not VisualizationTree.BaseSerializationService serializationService)
        {
            // The first read consumed bytes, so the stream is rewound and the whole payload is
            // handed to the older service.
            inputStream.Seek(0, SeekOrigin.Begin);
            VisualizationTree.OldSerializationService.Instance.Deserialize(binaryFormatter, inputStream,
                (VisualizationTree)command.VisualizationTree);
            return;
        }

        // The service continues from just after itself in the stream.
        serializationService.Deserialize(binaryFormatter, inputStream, (VisualizationTree)command.VisualizationTree);
    }
}
