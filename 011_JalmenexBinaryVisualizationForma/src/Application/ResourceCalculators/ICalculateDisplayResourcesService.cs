/*
 * Contract that computes RAM and ROM usage for a visualization root and returns both together as
 * one MemoryUsageData.
 */
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators
{
    public interface ICalculateDisplayResourcesService
    {
        MemoryUsageData CalculateMemoryUsage(IVisualizationRoot root);
    }
}
