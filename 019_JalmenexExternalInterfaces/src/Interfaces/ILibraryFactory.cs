/*
 * Initializes a library of a given Type for a document container that provides library components.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface ILibraryFactory
{
    void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, Type typeLibraryDocument);
}
