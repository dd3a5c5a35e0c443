/*
 * Exposes a single call that clears a visualization cache.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IVisualizationRomCache
    {
        void ClearCache();
    }
}
