/*
 * Supplies an ISimulationManager through a method call.
 */
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface ISimulationManagerProvider
{
    ISimulationManager GetSimulationManager();
}
