/*
 * Turns additional files and communication commands into JSON text and stores each list as one
 * string resource in a ResourceWriter, named AdditionalFiles and Parameters. Both calls share one
 * options instance that carries the custom command and parameter converters.
 */
using System.Collections.Generic;
using System.Resources;
using System.Text.Json;
using Expressions;
using ReplicationAddOn.Application;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    public class JsonResourcesSerializer : IResourcesSerializer
    {
        /// <summary>
        /// The converters are needed because the payload holds polymorphic commands and
        /// JalmenexParameter values that default serialization cannot round-trip.
        /// </summary>
        private readonly JsonSerializerOptions _settings = new JsonSerializerOptions
        {
            Converters = { new CommunicationCommandJsonConverter(), new JalmenexParameterJsonConverter() }
        };

        public void SerializeAdditionalFiles(IEnumerable<AdditionalFile> additionalFiles,
            ResourceWriter resourcesWriter)
        {
            // The whole sequence becomes a single JSON array string; an empty sequence yields
            // '[]'.
            var content = JsonSerializer.Serialize(additionalFiles, _settings);
            resourcesWriter.AddResource("AdditionalFiles", content);
        }

        public void SerializeCommunicationCommands(IEnumerable<BaseCommunicationCommand> communicationCommands,
            ResourceWriter resourcesWriter)
        {
            var content = JsonSerializer.Serialize(communicationCommands, _settings);
            resourcesWriter.AddResource("Parameters", content);
        }
    }
}
