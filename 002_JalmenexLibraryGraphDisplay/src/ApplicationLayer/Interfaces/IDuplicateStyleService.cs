/*
 * Copies the style with the given id into a new visualization style, given the names already
 * taken.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IDuplicateStyleService
    {
        VisualizationStyle DuplicateStyle(Guid styleId, IEnumerable<string> takenNames);
    }
}
