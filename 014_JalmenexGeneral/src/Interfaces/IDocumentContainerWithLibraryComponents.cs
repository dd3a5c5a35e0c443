/*
 * A document container that can also list its library group descriptors.
 */
using System.Collections.Generic;

namespace Jalmenex.General.Interfaces
{
    public interface IDocumentContainerWithLibraryComponents : IDocumentContainer
    {
        IEnumerable<ILibraryGroupDescriptor> GetLibraryGroupDescriptors();
    }
}
