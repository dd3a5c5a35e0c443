/*
 * Imports a visualization style and returns it.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IImportStyleService
    {
        VisualizationStyle Import();
    }
}
