/*
 * Builds a default visualization style, given the style names already in use.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface ICreateDefaultStyleService
    {
        VisualizationStyle CreateDefaultStyle(IEnumerable<string> takenNames);
    }
}
