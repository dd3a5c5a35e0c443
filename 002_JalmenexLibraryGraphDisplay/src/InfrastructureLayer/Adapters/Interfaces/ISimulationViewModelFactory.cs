using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Buttons;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Common;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.ConstantOptionalVariable;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Ellipse;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Fading;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Indicators;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.ListBox;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Shapes;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Sliders;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Speedometer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Switches;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation.Text;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces
{
    /// <summary>
    /// Maps a control model to the view model that shows it during simulation.
    /// </summary>
    internal interface ISimulationViewModelFactory
    {
        /// <summary>
        /// The simulation service is passed in so each view model reads and writes live variable
        /// values through it.
        /// </summary>
        ControlSimulationViewModel CreateViewModel(
            VisualControlModel control, ISimulationService simulationService);
    }
}
