/*
 * Internal contract with a single operation that clears a cache.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IVisualizationRomCache
    {
        void ClearCache();
    }
}
