/*
 * Holds the display data for one simulated device button, built once from its configuration, the
 * resources folder and an optional keyboard key. Only Id reads the configuration live. Title,
 * Tooltip, ImagePath and KeyboardKey are fixed in the constructor.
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
        #region private fields

        private readonly DeviceButtonConfiguration _buttonConfiguration;

        #endregion private fields

        #region public properties

        public int Id => _buttonConfiguration.Id;
        public string Title { get; }
        public string? Tooltip { get; }
        public string ImagePath { get; }
        /// <summary>
        /// Checks the file system on every read, so a file created or removed after construction
        /// changes the result.
        /// </summary>
        public bool IsImageSet => !string.IsNullOrEmpty(ImagePath) && File.Exists(ImagePath);
        public Key KeyboardKey { get; }

        #endregion public properties

        #region constructors

        public SimulationButtonViewModel(DeviceButtonConfiguration buttonConfiguration, string resourcesPath, Key keyboardKey)
        {
            _buttonConfiguration = buttonConfiguration;
            KeyboardKey = keyboardKey;
            // A blank configured image path gives an empty ImagePath, which makes IsImageSet
            // false. Any other path is resolved relative to resourcesPath.
            ImagePath = !string.IsNullOrWhiteSpace(buttonConfiguration.ImagePath) ? Path.Combine(resourcesPath, buttonConfiguration.ImagePath) : "";
            Title = !string.IsNullOrWhiteSpace(buttonConfiguration.Text) ? buttonConfiguration.Text : Resources.NamelessButtonTitle;
            // Key.None means no shortcut, so there is no tooltip.
            Tooltip = keyboardKey != Key.None ? string.Format(Resources.DeviceButtonSimulationTooltip, keyboardKey) : null;
        }

        #endregion constructors
    }
}
