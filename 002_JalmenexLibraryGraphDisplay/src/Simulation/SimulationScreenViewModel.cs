/*
 * Presents one user screen during simulation. At construction it builds a view model for each
 * visual control on the screen through the factory, passing the simulation service along. Later it
 * routes each variable update only to the controls bound to that variable. Identity, title and
 * background are read straight from the wrapped screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;


namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public class SimulationScreenViewModel : ObservableRecipient
    {
        internal SimulationScreenViewModel(IUserGraphicScreen screen, ISimulationService simulationService, ISimulationViewModelFactory simulationViewModelFactory)
        {
            _screen = screen;
            _simulationService = simulationService;
            // Only the factory is null-checked; a null screen fails on the next line when its
            // control elements are read.
            _simulationViewModelFactory = simulationViewModelFactory ?? throw new ArgumentNullException(nameof(simulationViewModelFactory));
            // Elements that are not VisualControlModel are skipped, so they get no view model and
            // no value updates.
            Controls = new ObservableCollection<ControlSimulationViewModel>(screen.ControlElements.OfType<VisualControlModel>().Select(CreateControlViewModel));
        }

        public ObservableCollection<ControlSimulationViewModel> Controls { get; }

        public Guid Id => _screen.Id;

        /// <summary>
        /// The screen's background colour; a screen that is not graphical has none and shows white.
        /// </summary>
        public Color Background => ((_screen as IGraphicalUserScreen)?.BackgroundColor ?? 0xFFFFFFFF).ToMediaColor();

        internal void UpdateValue(Guid variable, object value)
        {
            // A variable id bound by no control is ignored; one bound by several controls reaches
            // each of them.
            foreach (var control in Controls)
                if (control.BindedVariables.Contains(variable))
                    control.UpdateValue(variable, value);
        }

        public override string ToString()
        {
            return _screen.Title;
        }

        private ControlSimulationViewModel CreateControlViewModel(VisualControlModel control)
        {
            return _simulationViewModelFactory.CreateViewModel(control, _simulationService);
        }

        private readonly IUserGraphicScreen _screen;
        private readonly ISimulationService _simulationService;
        private readonly ISimulationViewModelFactory _simulationViewModelFactory;
    }
}
