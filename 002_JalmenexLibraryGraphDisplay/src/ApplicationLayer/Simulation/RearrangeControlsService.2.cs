/*
 * Resizing the simulation layout passes the new screen width and height straight to the given
 * simulation manager.
 */
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Simulation;

public sealed class RearrangeControlsService
{
    public void RearrangeByScreenDimensions(ISimulationManager simulationManager, uint screenWidth, uint screenHeight)
        => simulationManager.UpdateScreenDimensions(screenWidth, screenHeight);
}
