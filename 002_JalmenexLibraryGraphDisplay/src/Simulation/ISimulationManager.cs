/*
 * Starts a simulation from tree groups, a transition repository, variables and an owner window
 * handle. It can then stop, reset, show its view, or update screen dimensions, and Service exposes
 * its status listener.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public interface ISimulationManager
    {
        void StartSimulation(IEnumerable<ITreeNode> groups, IReadOnlyTransitionRepository transitionRepository, IEnumerable<IVariable> variables, nint ownerWindowHandle);

        void StopSimulation();

        void ResetSimulation();

        void ShowView();

        ISimulationStatusListener Service { get; }

        void UpdateScreenDimensions(uint screenWidth, uint screenHeight);
    }
}
