/*
 * View model for one simulated device button, turning its configuration into display values: a
 * title, an image path resolved against the resources folder, and a tooltip naming the keyboard
 * key bound to it.
 */
using System.IO;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Buttons
{
    public class SimulationButtonViewModel : ObservableRecipient
    {

        private readonly DeviceButtonConfiguration _buttonConfiguration;

        public SimulationButtonViewModel(DeviceButtonConfiguration buttonConfiguration, string resourcesPath, Key keyboardKey)
        {
            _buttonConfiguration = buttonConfiguration;
            KeyboardKey = keyboardKey;
            // A blank configured image path yields an empty ImagePath, not the bare resources
            // folder.
            ImagePath = !string.IsNullOrWhiteSpace(buttonConfiguration.ImagePath) ? Path.Combine(resourcesPath, buttonConfiguration.ImagePath) : "";
            Title = !string.IsNullOrWhiteSpace(buttonConfiguration.Text) ? buttonConfiguration.Text : Resources.NamelessButtonTitle;
            // Buttons with no bound key get a null tooltip.
            Tooltip = keyboardKey != Key.None ? string.Format(Resources.DeviceButtonSimulationTooltip, keyboardKey) : null;
        }

        public int Id => _buttonConfiguration.Id;
        public string Title { get; }
        public string Tooltip { get; }
        public string ImagePath { get; }
        /// <summary>
        /// Checks the file system on every read, so a configured image missing on disk counts as
        /// unset.
        /// </summary>
        public bool IsImageSet => !string.IsNullOrEmpty(ImagePath) && File.Exists(ImagePath);
        public Key KeyboardKey { get; }
    }
}
