/*
 * Measures the ROM usage of visualization resources as a byte count. The formatter builds the
 * resource tree, the graph serializer turns it into bytes, and the length of that byte array is
 * returned.
 */
namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public sealed class CalculateVisualizationResourcesMemoryService : ICalculateVisualizationResourcesMemoryService
    {
        private readonly IVisualizationResourcesFormatter _formatter;
        private readonly IVisualizationGraphSerializer _graphSerializer;

        public CalculateVisualizationResourcesMemoryService(IVisualizationResourcesFormatter formatter, IVisualizationGraphSerializer graphSerializer)
        {
            _formatter = formatter;
            _graphSerializer = graphSerializer;
        }
        /// <summary>
        /// Builds and serializes the whole tree on every call; nothing is cached.
        /// </summary>
        public int CalculateRomUsage()
        {
            var formattedObject = _formatter.MakeFormattedObject();
            var serializedBytes = _graphSerializer.Serialize(formattedObject);
            return serializedBytes.Length;
        }
    }
}
