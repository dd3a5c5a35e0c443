/*
 * Drives the simulation view: it builds a view model for every screen of each user group, keeps
 * the shown screen, variable values and running state in step with the simulation service's
 * events, and turns button commands into button actions sent to that service. The screen map built
 * in the constructor serves both the screen-change and variable handlers, so any screen id the
 * service reports must be among the groups passed in. Zoom is a float scale mirrored into a list
 * of choices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Simulation.Buttons;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public class SimulationViewModel : ObservableRecipient   
    {
        /// <summary>
        /// Button id substituted when a touch screen display sends a click with no button id.
        /// </summary>
        private const int ButtonOkId = 3;

        private readonly IReadOnlyThemeManager _themeManager;
        private readonly ISimulationService _simulationService;
        private readonly IEnumerable<DeviceButtonConfiguration> _deviceButtonConfigurations;

        private ISelectableControl _selectedControl;
        private SimulationScreenViewModel _currentScreen;
        private IDictionary<Guid, SimulationScreenViewModel> _idsToScreenViewModels;

        public SimulationDisplayType SimulationDisplayType { get; }

        private static IEnumerable<float> DefaultScales => new List<float> { 0.2f, 0.4f, 0.6f, 0.8f, 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f, 2.5f, 3f, 3.5f, 4.5f };

        internal SimulationViewModel(ISimulationService simulationService, IEnumerable<ITreeNode> groups, uint width, uint height, string resourcesPath,
            IEnumerable<DeviceButtonConfiguration> deviceButtonConfigurations, IReadOnlyThemeManager themeManager, ISimulationViewModelFactory simulationViewModelFactory, SimulationDisplayType simulationDisplayType)
        {
            SimulationDisplayType = simulationDisplayType;

            _simulationService = simulationService;
            Width = width;
            Height = height;
            _deviceButtonConfigurations = deviceButtonConfigurations;
            _themeManager = themeManager;
            _simulationService.VariablesChanged += OnSimulationVariablesChanged;
            _simulationService.ScreenChanged += OnSimulationScreenChanged;
            _simulationService.ExecutionStateChanged += OnSimulationExecutionStateChanged;

            // Groups that are not UserGroupNode are skipped; every screen view model shares the
            // one simulation service.
            var scrs = groups.OfType<UserGroupNode>().Select(g => new SimulationScreenGroup(
                g.Screens.Select(s => new SimulationScreenViewModel(s.ScreenModel, simulationService, simulationViewModelFactory)), g.Title));
            ScreenGroups = new ObservableCollection<SimulationScreenGroup>(scrs);
            // ToDictionary throws if two screens share an id, and the lookup below throws if the
            // service's current screen is not among them.
            _idsToScreenViewModels = ScreenGroups.SelectMany(g => g.Screens).ToDictionary(s => s.Id, s => s);

            _currentScreen = _idsToScreenViewModels[_simulationService.CurrentScreen];
            ButtonsViewModel = new SimulationButtonsViewModel(deviceButtonConfigurations, resourcesPath);
            // Each step changes _scale by 0.1 before clamping to 0.2–4.5, so from 1 the new scale
            // is 1.1, which Scales lacks and so gets appended.
            ZoomInCommand = new RelayCommand(() => Scale = Math.Min(4.5f, _scale += 0.1f));
            ZoomOutCommand = new RelayCommand(() => Scale = Math.Max(0.2f, _scale -= 0.1f));
            ResetZoomCommand = new RelayCommand(() => Scale = 1f);
            ShortClick = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.Short));
            LongClick = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.Long));
            ConstantPress = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.Pressed));
            PressOver = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.UnPressed));
        }

        public bool IsRunning => _simulationService.IsRunning;

        private void OnSimulationExecutionStateChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsRunning));
        }

        public ObservableCollection<SimulationScreenGroup> ScreenGroups { get; }

        /// <summary>
        /// Setting this from the view resets focus on the screen being left, then tells the
        /// service; screen changes made by the service arrive through OnSimulationScreenChanged
        /// instead.
        /// </summary>
        public SimulationScreenViewModel CurrentScreen { get => _currentScreen;
            set
            {
                UpdateFocusBeforeScreenChange();
                ChangeScreen(value);
                OnPropertyChanged();
            }
        }

        private void UpdateFocusBeforeScreenChange()
        {
            // SingleOrDefault throws if more than one control is default-focused or focused, so
            // each screen may have at most one of each.
            var allControls = _currentScreen.Controls.OfType<ISelectableControl>().ToList();
            var defaultFocused = allControls.SingleOrDefault(c => c.IsDefaultFocused);
            // When the default control already has focus nothing changes; otherwise focus moves
            // from whatever holds it to the default, or is just cleared when there is no default.
            if (defaultFocused != null && defaultFocused.IsFocused)
                return;
            var focused = allControls.SingleOrDefault(c => c.IsFocused);
            if (focused != null)
                focused.IsFocused = false;
            if (defaultFocused != null)
                defaultFocused.IsFocused = true;
        }

        private void ChangeScreen(SimulationScreenViewModel newScreen)
        {
            _currentScreen = newScreen;
            _simulationService.CurrentScreen = newScreen.Id;
        }

        /// <summary>
        /// Writes the field directly rather than through the setter, so the id is not sent back to
        /// the service and no focus reset happens.
        /// </summary>
        private void OnSimulationScreenChanged(object sender, ScreenChangedEventArgs e)
        {
            var screenViewModel = _idsToScreenViewModels[e.Id];
            _currentScreen = screenViewModel;
            OnPropertyChanged(nameof(CurrentScreen));
        }

        private void OnSimulationVariablesChanged(object sender, VaribleEventArgs e)
        {
            // Every screen view model gets the value, not only the current one, so screens shown
            // later already hold it.
            _idsToScreenViewModels.Values.ForEach(s => s.UpdateValue(e.Variable, e.Value));
        }

        public ICommand ZoomOutCommand { get; }
        public ICommand ResetZoomCommand { get; }
        public ICommand ZoomInCommand { get; }

        public ICommand ShortClick { get; }
        public ICommand LongClick { get; }
        public ICommand ConstantPress { get; }
        public ICommand PressOver { get; }
            

        private float _scale = 1f;
        public float Scale
        {
            get => _scale;
            set
            {
                _scale = value;
                // Scales holds the defaults plus at most one extra value; a value already listed,
                // such as 1.2, leaves the list untouched.
                if (!Scales.Contains(_scale))
                {
                    Scales = new ObservableCollection<float>(DefaultScales);
                    Scales.Add(value);
                }
                OnPropertyChanged();
            }
        }
        private ObservableCollection<float> _scales = new ObservableCollection<float>(DefaultScales);
        public ObservableCollection<float> Scales
        {
            get => _scales; private set
            {
                _scales = value;
                OnPropertyChanged();
            }
        }
        public uint Width { get; }
        public uint Height { get; }

        public SimulationButtonsViewModel ButtonsViewModel { get; }
        public Color ScreenBackground => _themeManager.CurrentTheme.ScreenBackgroundColor;

        /// <summary>
        /// Sends one button action to the service; Pressed and UnPressed bracket a press and share
        /// the control captured at Pressed.
        /// </summary>
        private void ExecuteSimulationClick(int? buttonId, ExecutableAction.ActionEvent actionEvent)
        {
            if (buttonId == null)
            {
                // Non-touch displays ignore clicks with no button id.
                if (SimulationDisplayType != SimulationDisplayType.TouchScreenDisplay)
                    return;
                buttonId = ButtonOkId;
            }

            var deviceButtonConfig = _deviceButtonConfigurations.FirstOrDefault(item => item.Id == buttonId);
            // An id with no configuration falls back to Button.Ok on a touch screen display and
            // throws InvalidOperationException otherwise.
            var button = deviceButtonConfig?.Button ?? (SimulationDisplayType == SimulationDisplayType.TouchScreenDisplay ? Button.Ok : throw new InvalidOperationException());
            // The focused control is captured only at the first Pressed, so until UnPressed every
            // event passes that same control even if focus moves.
            if (actionEvent == ExecutableAction.ActionEvent.Pressed && _selectedControl == null)
            {
                _selectedControl = _currentScreen.Controls.OfType<ISelectableControl>().FirstOrDefault(item => item.IsFocused);
            }
            
            _simulationService.HandleButtonAction(buttonId.Value, button, actionEvent, _selectedControl);

            // Cleared only after the service has handled UnPressed, so that event still receives
            // the control.
            if (actionEvent == ExecutableAction.ActionEvent.UnPressed && _selectedControl != null)
            {
                _selectedControl = null;
            }
        }
    }



    public class VaribleEventArgs : EventArgs
    {
        public VaribleEventArgs(Guid variable, object value)
        {
            Variable = variable;
            Value = value;
        }

        public Guid Variable { get; }
        public object Value { get; }
    }
}
