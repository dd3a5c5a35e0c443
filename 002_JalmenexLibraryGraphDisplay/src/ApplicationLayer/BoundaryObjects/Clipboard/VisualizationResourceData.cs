/*
 * Abstract base for resource data carried along with pasted controls; each subclass reports its
 * resource type.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    public abstract class VisualizationResourceData
    {
        public abstract VisualizationResourceType Type { get; }
    }
}
