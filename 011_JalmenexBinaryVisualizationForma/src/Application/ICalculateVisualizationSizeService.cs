/*
 * Contract that derives an int size from an already serialized visualization graph.
 */
namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public interface ICalculateVisualizationSizeService
    {
        int GetVisualizationSize(byte[] serializedVisualizationGraph);
    }
}
