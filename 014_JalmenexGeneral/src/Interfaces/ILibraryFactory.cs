/*
 * Sets up a container's library for a given library document type.
 */
using System;

namespace Jalmenex.General.Interfaces
{
    public interface ILibraryFactory
    {
        void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, Type typeLibraryDocument);
    }
}
