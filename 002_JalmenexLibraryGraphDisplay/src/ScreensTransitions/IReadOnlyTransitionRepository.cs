/*
 * Gives read access to screen transitions and transitions by variable, and looks up a screen's
 * transitions either by the screen object or by its Guid.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions
{
    public interface IReadOnlyTransitionRepository
    {
        IEnumerable<ITransition> ScreensTransitions { get; }

        IEnumerable<ITransitionByVariable> ScreensTransitionByVariables { get; }

        IEnumerable<ITransition> GetTransitionsForScreen(IUserGraphicScreen screen);

        IEnumerable<ITransition> GetTransitionsForScreen(Guid screenId);
    }
}
