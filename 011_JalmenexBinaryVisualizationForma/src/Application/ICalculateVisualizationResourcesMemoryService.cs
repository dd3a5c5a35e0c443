/*
 * Contract that computes ROM usage for visualization resources as an int, from no arguments.
 */
namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public interface ICalculateVisualizationResourcesMemoryService
    {
        int CalculateRomUsage();
    }
}
