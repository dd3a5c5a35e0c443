using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

/// <summary>
/// Supplies the one simulation manager of the module; it follows screen size and button changes
/// itself, so it is never replaced.
/// </summary>
internal sealed class SimulationManagerProvider : ISimulationManagerProvider
{
    private readonly ISimulationManager _simulationManager;

    public SimulationManagerProvider(ISimulationManager simulationManager)
    {
        _simulationManager = simulationManager;
    }

    public ISimulationManager GetSimulationManager() => _simulationManager;
}
