/*
 * Document container that also enumerates its library group descriptors; ILibraryFactory takes
 * this type.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IDocumentContainerWithLibraryComponents : IDocumentContainer
{

	IEnumerable<ILibraryGroupDescriptor> GetLibraryGroupDescriptors();
}
