/*
 * Builds the per-button view models for the simulation and binds the function keys F1–F8 to the
 * first eight configured buttons, in the order given. Any button past the eighth gets Key.None and
 * therefore no tooltip.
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
        #region statics

        /// <summary>
        /// The list position decides the binding: the configuration at index i gets the key at
        /// index i.
        /// </summary>
        private static readonly IList<Key> _keyboardKeysToBind = new List<Key>
        {
            Key.F1, Key.F2, Key.F3, Key.F4, Key.F5, Key.F6, Key.F7, Key.F8
        };

        #endregion statics

        #region public properties

        public IEnumerable<SimulationButtonViewModel> DeviceButtons { get; }

        #endregion public properties

        #region constructors

        public SimulationButtonsViewModel(IEnumerable<DeviceButtonConfiguration> deviceButtons, string resourcesPath)
        {
            SimulationButtonViewModel CreateButtonViewModel(DeviceButtonConfiguration buttonConfiguration, string path, Key key)
            {
                return new SimulationButtonViewModel(buttonConfiguration, path, key);
            }

            // The sequence is materialized once, so it is enumerated a single time and can be
            // indexed by position.
            var buttonsArray = deviceButtons.ToArray();
            var deviceButtonsBuffer = new List<SimulationButtonViewModel>();

            for (int i = 0; i < buttonsArray.Length; i++)
            {
                // With ten configurations, for example, indexes 0–7 get F1–F8 and indexes 8 and 9
                // get Key.None.
                var keyToBind = i < _keyboardKeysToBind.Count ? _keyboardKeysToBind[i] : Key.None;
                deviceButtonsBuffer.Add(CreateButtonViewModel(buttonsArray[i], resourcesPath, keyToBind));
            }

            DeviceButtons = deviceButtonsBuffer;
        }

        #endregion constructors
    }
}
