using System.Resources;
using System.Collections.Generic;
using Expressions;

namespace ReplicationAddOn.Application
{
    /// <summary>
    /// Сервис сериализации ресурсов.
    /// </summary>
    public interface IResourcesSerializer
    {
        /// <summary>
        /// Сериализовать дополнительные файлы.
        /// </summary>
        /// <param name="additionalFiles">Дополнительные файлы.</param>
        /// <param name="resourcesWriter">Прослойка записи ресурсов.</param>
        void SerializeAdditionalFiles(
            IEnumerable<AdditionalFile> additionalFiles,
            ResourceWriter resourcesWriter);

        /// <summary>
        /// Сериализовать команды связи.
        /// </summary>
        /// <param name="communicationCommands">Команды связи.</param>
        /// <param name="resourcesWriter">Прослойка записи ресурсов.</param>
        void SerializeCommunicationCommands(
            IEnumerable<BaseCommunicationCommand> communicationCommands,
            ResourceWriter resourcesWriter);
    }
}
