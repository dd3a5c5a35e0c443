/*
 * Builds a ControlSimulationViewModel for a single VisualControlModel, given the
 * ISimulationService that the simulated control works against.
 */
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces
{
    internal interface ISimulationViewModelFactory
    {
        ControlSimulationViewModel CreateViewModel(
            VisualControlModel control, ISimulationService simulationService);
    }
}
