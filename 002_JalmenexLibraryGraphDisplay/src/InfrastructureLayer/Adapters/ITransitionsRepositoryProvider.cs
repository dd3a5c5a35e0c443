/*
 * Supplies the screen transitions repository through a method call.
 */
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface ITransitionsRepositoryProvider
{
    ITransitionsRepository GetTransitionsRepository();
}
