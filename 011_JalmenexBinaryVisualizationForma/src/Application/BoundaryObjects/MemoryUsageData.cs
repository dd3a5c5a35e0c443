/*
 * Read-only pair of RAM and ROM usage figures, returned by
 * ICalculateDisplayResourcesService.CalculateMemoryUsage.
 */
namespace Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects
{
    public class MemoryUsageData
    {
        public int RamUsage { get; }
        public int RomUsage { get; }

        public MemoryUsageData(int ramUsage, int romUsage)
        {
            RamUsage = ramUsage;
            RomUsage = romUsage;
        }
    }
}
