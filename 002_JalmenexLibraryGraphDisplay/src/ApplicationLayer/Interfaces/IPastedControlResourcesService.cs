/*
 * Adds the visualization resources that came with pasted controls, given as a read-only
 * collection.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IPastedControlResourcesService
    {
        void AddResources(IReadOnlyCollection<VisualizationResourceData> visualizationResources);
    }
}
