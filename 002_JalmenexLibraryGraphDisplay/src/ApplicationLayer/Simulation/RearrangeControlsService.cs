/*
 * Forwards the new screen width and height to the supplied simulation manager and keeps no state
 * of its own.
 */
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Simulation;

public sealed class RearrangeControlsService
{
    public void RearrangeByScreenDimensions(ISimulationManager simulationManager, uint screenWidth, uint screenHeight)
    {
        simulationManager.UpdateScreenDimensions(screenWidth, screenHeight);
    }
}
