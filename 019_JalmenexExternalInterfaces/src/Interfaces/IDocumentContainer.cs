/*
 * Exposes a document and initializes a library from a given Type.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IDocumentContainer
{
	IDocument Document { get; }

	void InitializeLibrary(Type typeLibraryDocument);
}
