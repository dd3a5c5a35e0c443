/*
 * Caches the ROM usage figure from a wrapped calculation service. The first CalculateRomUsage call
 * delegates and stores the result, later calls return the stored value, and ClearCache forces the
 * next call to recompute.
 */
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class CalculateVisualizationResourcesMemoryProxy : ICalculateVisualizationResourcesMemoryService, IVisualizationRomCache
    {
        /// <summary>
        /// -1 marks "not computed yet". A negative result from the inner service is therefore never
        /// kept and is recomputed on every call.
        /// </summary>
        private int _precalculatedRomUsage = -1;
        private readonly ICalculateVisualizationResourcesMemoryService _calculateMemoryService;

        public CalculateVisualizationResourcesMemoryProxy(ICalculateVisualizationResourcesMemoryService calculateMemoryService)
        {
            _calculateMemoryService = calculateMemoryService;
        }

        public int CalculateRomUsage()
        {
            if (_precalculatedRomUsage < 0)
            {
                _precalculatedRomUsage = _calculateMemoryService.CalculateRomUsage();
            }

            return _precalculatedRomUsage;
        }

        public void ClearCache()
        {
            _precalculatedRomUsage = -1;
        }
    }
}
