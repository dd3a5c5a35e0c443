/*
 * Holds a document and initializes a library from a given document type.
 */
using System;

namespace Jalmenex.General.Interfaces
{
    public interface IDocumentContainer
    {
        IDocument Document { get; }

        void InitializeLibrary(Type typeLibraryDocument);
    }
}
