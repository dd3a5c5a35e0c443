/*
 * Holds the color group capacity limit for the multicolor indicator, which is 128.
 */
namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Constants
{
    internal static class MaxColorGroupCapacity
    {
        public const int ForMulticolorIndicator = 128;
    }
}
