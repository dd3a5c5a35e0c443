/*
 * Shows one device button beside the screen editor. Its picture path joins the device package
 * location with the button's own image path, and its command raises AddHelpLabelToScreen with
 * label text built from a resource template and the button title. The view model never adds the
 * label itself; whoever subscribes to the event must do that.
 */
using System.IO;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons
{
    /// <summary>
    /// One hardware button of the device beside the screen editor: its picture from the device
    /// package, and the command that puts a help label for it on the screen.
    /// </summary>
    public class DeviceButtonsViewModel : ObservableObject
    {
        public DeviceButtonsViewModel(IDeviceButton deviceButton, IDialogMessageService dialogMessageService,
            IVariableSelector variableSelector, ITransitionsRepository transitionsRepository, IHostProject hostProject,
            IVisualizationRoot visualizationRoot, string devicePackageLocation)
        {
            DeviceButton = deviceButton ?? throw new ArgumentNullException(nameof(deviceButton));
            // A null location or image path counts as empty, so with no package location the path
            // is the button's image path alone.
            ImagePath = Path.Combine(devicePackageLocation ?? string.Empty, deviceButton.ImagePath ?? string.Empty);
            // The title is read each time the command runs, and with no subscriber the command
            // does nothing.
            AddHelpLabelToScreenCommand = new RelayCommand(() => AddHelpLabelToScreen?.Invoke(this,
                new HelpLabelRequestEventArgs(string.Format(Resources.PressButtonHelpLabelTemplate, DeviceButton.Title), DeviceButton.Title)));
        }

        public event EventHandler<HelpLabelRequestEventArgs> AddHelpLabelToScreen;

        public IDeviceButton DeviceButton { get; }

        public string Title => DeviceButton.Title;

        public string ImagePath { get; }

        public ICommand AddHelpLabelToScreenCommand { get; }
    }
}
