/*
 * Supplies one shared library factory whose initialization does nothing, for code that needs an
 * ILibraryFactory but has no library components to load.
 */
namespace Jalmenex.Visualization;

using System;

using ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;

public class EmptyLibraryFactory : ILibraryFactory
{
    #region Singleton

    public static ILibraryFactory Instance { get; } = new EmptyLibraryFactory();

    private EmptyLibraryFactory()
    {
    }

    #endregion

    public void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer,
        Type typeLibraryDocument)
    {
    }
}
