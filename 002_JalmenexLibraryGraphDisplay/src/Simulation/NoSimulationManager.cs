/*
 * Stands in where no simulation runs: every member does nothing, Service is always null, and
 * callers share the single Instance instead of constructing one, so code holding an
 * ISimulationManager can call the start, stop, reset and view methods without null checks.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    internal class NoSimulationManager : ISimulationManager
    {
        public static ISimulationManager Instance { get; } = new NoSimulationManager();

        public ISimulationStatusListener Service => null;

        public void UpdateScreenDimensions(uint screenWidth, uint screenHeight)
        {
        }
        
        public void ResetSimulation()
        {
        }

        public void ShowView()
        {
        }

        public void StartSimulation(
            System.Collections.Generic.IEnumerable<ITreeNode> groups,
            IReadOnlyTransitionRepository transitionRepository,
            System.Collections.Generic.IEnumerable<IVariable> variables,
            IntPtr ownerWindowHandle)
        {
        }

        public void StopSimulation()
        {
        }
    }
}
