/*
 * Builds one button view model per device button configuration, binding keyboard shortcuts to them
 * by their position in the given order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Buttons
{
    public class SimulationButtonsViewModel : ObservableRecipient
    {
        /// <summary>
        /// Shortcut keys in binding order: the first button gets Q, the seventh F, the eighth the
        /// digit 1 and the thirteenth the digit 6.
        /// </summary>
        private static readonly IList<Key> _keyboardKeysToBind = new List<Key>
        {
            Key.Q, Key.A, Key.S, Key.W, Key.D, Key.E, Key.F,
            Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6
        };

        public IEnumerable<SimulationButtonViewModel> DeviceButtons { get; }

        public SimulationButtonsViewModel(IEnumerable<DeviceButtonConfiguration> deviceButtons, string resourcesPath)
        {
            SimulationButtonViewModel CreateButtonViewModel(DeviceButtonConfiguration c, string p, Key key)
            {
                return new SimulationButtonViewModel(c, p, key);
            }

            var configurations = deviceButtons.ToArray();
            var vms = new List<SimulationButtonViewModel>();
            for (int i = 0; i < configurations.Length; i++)
            {
                // Buttons past the thirteenth get Key.None, so they have no shortcut and no
                // tooltip; e.g. index 13 is the fourteenth button.
                var key = i < _keyboardKeysToBind.Count ? _keyboardKeysToBind[i] : Key.None;
                vms.Add(CreateButtonViewModel(configurations[i], resourcesPath, key));
            }
            DeviceButtons = vms;
        }
    }
}
