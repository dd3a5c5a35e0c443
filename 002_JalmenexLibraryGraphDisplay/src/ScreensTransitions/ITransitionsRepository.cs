/*
 * Adds write operations to the read-only repository: adding or removing one transition or many,
 * and removing the transitions for a given screen.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions
{
    public interface ITransitionsRepository : IReadOnlyTransitionRepository
    {
        void Add(ITransition transition);

        void Add(IEnumerable<ITransition> transitions);

        void Remove(ITransition transition);

        void Remove(IEnumerable<ITransition> transitions);

        void RemoveTransitionsForScreen(IUserGraphicScreen screen);
    }
}
