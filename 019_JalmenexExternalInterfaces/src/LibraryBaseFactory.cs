/*
 * Base for factories that set up a library for a document and browser.
 */
using System;
using Nevron.Diagram;

namespace Jalmenex.ExternalInterfaces
{
    public abstract class LibraryBaseFactory
    {
        public abstract void InitializeLibrary(NDrawingDocument document, ILibraryBrowser browser, Type typeLibraryDocument);
    }
}
