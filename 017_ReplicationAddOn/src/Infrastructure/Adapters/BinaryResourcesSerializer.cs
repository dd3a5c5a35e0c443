/*
 * Packs the add-on's additional files and its communication commands into a resources file. Each
 * method turns its sequence into a List, writes it with BinaryFormatter into a memory buffer, and
 * stores the buffer's bytes under a fixed resource key.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;

using Expressions;

using ReplicationAddOn.Application;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    /// <summary>
    /// Сериализатор ресурсов в бинарном формате.
    /// </summary>
    public class BinaryResourcesSerializer : IResourcesSerializer
    {
        public void SerializeAdditionalFiles(IEnumerable<AdditionalFile> additionalFiles, ResourceWriter resourcesWriter)
        {
            var formatter = new BinaryFormatter();
            using var memoryStream = new MemoryStream();
            // ToList enumerates the input once and hands the formatter a concrete list, not a lazy
            // sequence. An empty input still stores an empty list.
            formatter.Serialize(memoryStream, additionalFiles.ToList());

            resourcesWriter.AddResource("AdditionalFiles", memoryStream.ToArray());
        }

        public void SerializeCommunicationCommands(IEnumerable<BaseCommunicationCommand> communicationCommands,
            ResourceWriter resourcesWriter)
        {
            var formatter = new BinaryFormatter();
            using var memoryStream = new MemoryStream();
            formatter.Serialize(memoryStream, communicationCommands.ToList());
            
            // The commands go under the key "Parameters", not a name taken from the type, so any
            // reader must ask for that same key.
            resourcesWriter.AddResource("Parameters", memoryStream.ToArray());
        }
    }
}
