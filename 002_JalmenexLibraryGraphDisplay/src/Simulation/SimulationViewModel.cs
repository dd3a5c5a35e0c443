/*
 * Drives the simulation view. It builds screen view models from the user groups, keeps the current
 * screen in step with the simulation service, relays variable updates to every screen, forwards
 * button presses and manages zoom. Screen changes flow both ways: setting CurrentScreen resets
 * focus and pushes the id to the service, while the service's ScreenChanged event updates the
 * current screen without writing back. A focused control captured on Pressed is passed with every
 * event until UnPressed clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Simulation.Buttons;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public class SimulationViewModel : ObservableRecipient
    {
        #region Consts

        /// <summary>
        /// This button id is used when a touch-screen tap arrives without a button id.
        /// </summary>
        private const int ButtonOkId = 3;

        #endregion

        #region Private Fields

        private readonly IReadOnlyThemeManager _themeManager;
        private readonly ISimulationService _simulationService;
        private readonly IEnumerable<DeviceButtonConfiguration> _deviceButtonConfigurations;

        /// <summary>
        /// Holds the control captured at a Pressed event until the next UnPressed event; it is null
        /// between presses.
        /// </summary>
        private ISelectableControl _selectedControl;
        private SimulationScreenViewModel _currentScreen;
        /// <summary>
        /// Resolves screen ids coming from the service. It is built once in the constructor, and
        /// ToDictionary throws if two screens share an id.
        /// </summary>
        private IDictionary<Guid, SimulationScreenViewModel> _idsToScreenViewModels;
        /// <summary>
        /// Returns a new array on each read, so every reset of Scales starts from these fourteen
        /// presets.
        /// </summary>
        private static IEnumerable<float> DefaultScales => new[] { 0.2f, 0.4f, 0.6f, 0.8f, 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2, 2.5f, 3, 3.5f, 4.5f };
        private float _scale = 1;
        private ObservableCollection<float> _scales = new ObservableCollection<float>(DefaultScales);

        #endregion

        #region Public Properties

        public SimulationDisplayType SimulationDisplayType { get; }
        public bool IsRunning => _simulationService.IsRunning;
        public ObservableCollection<SimulationScreenGroup> ScreenGroups { get; }

        public SimulationScreenViewModel CurrentScreen
        {
            get => _currentScreen;
            // Focus on the outgoing screen is reset before the switch. ScreenBackground is raised
            // as well because it reads the new current screen.
            set
            {
                UpdateFocusBeforeScreenChange();
                ChangeScreen(value);

                OnPropertyChanged();
                OnPropertyChanged(nameof(ScreenBackground));
            }
        }

        public ICommand ZoomOutCommand { get; }
        public ICommand ResetZoomCommand { get; }
        public ICommand ZoomInCommand { get; }

        public ICommand ShortClick { get; }
        public ICommand LongClick { get; }
        public ICommand ConstantPress { get; }
        public ICommand PressOver { get; }

        public float Scale
        {
            get => _scale;
            set
            {
                _scale = value;

                // A value outside the presets, such as 1.1 after one zoom-in from 1, rebuilds
                // Scales as the presets plus that value. This keeps at most one custom entry.
                if (!Scales.Contains(_scale))
                {
                    Scales = new ObservableCollection<float>(DefaultScales);
                    Scales.Add(value);
                }

                OnPropertyChanged();
            }
        }

        public ObservableCollection<float> Scales
        {
            get => _scales;
            private set { this._scales = value; OnPropertyChanged(); }
        }

        public uint Width { get; }
        public uint Height { get; }

        public SimulationButtonsViewModel ButtonsViewModel { get; }
        public Color ScreenBackground => _currentScreen.Background;

        #endregion Public Properties

        #region Constructor

        internal SimulationViewModel(ISimulationService simulationService,
                                     IEnumerable<ITreeNode> groups,
                                     uint width, uint height,
                                     string resourcesPath,
                                     IEnumerable<DeviceButtonConfiguration> deviceButtonConfigurations,
                                     IReadOnlyThemeManager themeManager,
                                     ISimulationViewModelFactory simulationViewModelFactory,
                                     SimulationDisplayType simulationDisplayType)
        {
            this.SimulationDisplayType = simulationDisplayType;
            _simulationService = simulationService;
            this.Width = width;
            this.Height = height;
            _deviceButtonConfigurations = deviceButtonConfigurations;
            _themeManager = themeManager;

            _simulationService.VariablesChanged += OnSimulationVariablesChanged;
            _simulationService.ScreenChanged += OnSimulationScreenChanged;
            _simulationService.ExecutionStateChanged += OnSimulationExecutionStateChanged;

            var simulationGroups = groups.OfType<UserGroupNode>().Select(g =>
                new SimulationScreenGroup(g.Screens.Select(s => new SimulationScreenViewModel(s.ScreenModel, simulationService, simulationViewModelFactory)), g.Title));

            ScreenGroups = new ObservableCollection<SimulationScreenGroup>(simulationGroups);
            _idsToScreenViewModels = ScreenGroups.SelectMany(g => g.Screens).ToDictionary(s => s.Id, s => s);
            // The dictionary indexer throws if the service's current screen id is not among the
            // screens built from the groups.
            _currentScreen = _idsToScreenViewModels[_simulationService.CurrentScreen];
            _idsToScreenViewModels.Values.ForEach(screen => screen.PropertyChanged += OnScreenViewModelPropertyChanged);

            // The compound assignment changes _scale before clamping. At 4.5, for example, zoom-in
            // sets _scale to 4.6 and then Scale to 4.5. The limits match the first and last
            // presets.
            ZoomInCommand = new RelayCommand(() => Scale = Math.Min(4.5f, _scale += 0.1f), () => true);
            ZoomOutCommand = new RelayCommand(() => Scale = Math.Max(0.2f, _scale -= 0.1f), () => true);
            ResetZoomCommand = new RelayCommand(() => Scale = 1, () => true);

            ButtonsViewModel = new SimulationButtonsViewModel(deviceButtonConfigurations, resourcesPath);

            // All four commands share ExecuteSimulationClick and differ only in the action event
            // they pass.
            ShortClick = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.Short), _ => true);
            LongClick = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.Long), _ => true);
            ConstantPress = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.Pressed), _ => true);
            PressOver = new RelayCommand<int?>(buttonId => ExecuteSimulationClick(buttonId, ExecutableAction.ActionEvent.UnPressed), _ => true);
        }

        private void OnSimulationExecutionStateChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsRunning));
        }

        #endregion Constructor

        #region Private Implementation

        /// <summary>
        /// Before a screen is left, focus returns to its default-focused control. Nothing changes
        /// if that control already has focus. Otherwise any focused control loses focus and the
        /// default control, if one exists, gains it. SingleOrDefault throws if several controls are
        /// marked default-focused or focused.
        /// </summary>
        private void UpdateFocusBeforeScreenChange()
        {
            var focusableControls = _currentScreen.Controls.OfType<ISelectableControl>().ToList();
            var defaultFocused = focusableControls.SingleOrDefault(c => c.IsDefaultFocused);

            if (defaultFocused?.IsFocused == true)
            {
                return;
            }

            var currentFocused = focusableControls.SingleOrDefault(c => c.IsFocused);

            if (currentFocused != null)
            {
                currentFocused.IsFocused = false;
            }

            if (defaultFocused != null)
            {
                defaultFocused.IsFocused = true;
            }
        }

        private void ChangeScreen(SimulationScreenViewModel newScreen)
        {
            _currentScreen = newScreen;
            _simulationService.CurrentScreen = newScreen.Id;
        }

        /// <summary>
        /// Handles switches that come from the service. It sets the field directly, so no focus
        /// reset happens and the id is not written back. An unknown id throws.
        /// </summary>
        private void OnSimulationScreenChanged(object sender, ScreenChangedEventArgs e)
        {
            var screen = _idsToScreenViewModels[e.Id];

            _currentScreen = screen;

            OnPropertyChanged(nameof(CurrentScreen));
            OnPropertyChanged(nameof(ScreenBackground));
        }

        /// <summary>
        /// Only background changes of the screen being shown are relayed, because ScreenBackground
        /// reads only that screen.
        /// </summary>
        private void OnScreenViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SimulationScreenViewModel.Background))
            {
                if (sender == _currentScreen)
                {
                    OnPropertyChanged(nameof(ScreenBackground));
                }
            }
        }

        protected override void OnActivated()
        {
            _idsToScreenViewModels.Values.ForEach(screen => screen.IsActive = true);
            base.OnActivated();
        }

        protected override void OnDeactivated()
        {
            _idsToScreenViewModels.Values.ForEach(screen =>
            {
                screen.IsActive = false;
                screen.PropertyChanged -= OnScreenViewModelPropertyChanged;
            });
            base.OnDeactivated();
        }

        /// <summary>
        /// Every screen receives every variable update, whether or not it is current.
        /// </summary>
        private void OnSimulationVariablesChanged(object sender, VaribleEventArgs e)
        {
            _idsToScreenViewModels.Values.ForEach(s => s.UpdateValue(e.Variable, e.Value));
        }

        /// <summary>
        /// On a touch screen a null id becomes 3, and if no configuration has that id the button
        /// falls back to Button.Ok. On other display types, a null id is ignored and a missing
        /// configuration throws InvalidOperationException.
        /// </summary>
        private void ExecuteSimulationClick(int? buttonId, ExecutableAction.ActionEvent actionEvent)
        {
            if (buttonId == null)
            {
                if (SimulationDisplayType != SimulationDisplayType.TouchScreenDisplay)
                {
                    // На симуляции может быть только Touch-скрин.
                    return;
                }
                else
                {
                    buttonId = ButtonOkId;
                }
            }

            var buttonConfiguration = _deviceButtonConfigurations.FirstOrDefault(item => item.Id == buttonId);
            Button button = (buttonConfiguration is null)
                ? (SimulationDisplayType == SimulationDisplayType.TouchScreenDisplay ? Button.Ok : throw new InvalidOperationException())
                : buttonConfiguration.Button;

            // The control is captured only on the first Pressed of a press, so repeated Pressed
            // events keep the same control.
            if (actionEvent == ExecutableAction.ActionEvent.Pressed && _selectedControl == null)
            {
                _selectedControl = _currentScreen.Controls.OfType<ISelectableControl>().FirstOrDefault(item => item.IsFocused);
            }

            _simulationService.HandleButtonAction(buttonId.Value, button, actionEvent, _selectedControl);

            // The control is cleared after the service call, so UnPressed still receives the
            // control captured at press time.
            if (actionEvent == ExecutableAction.ActionEvent.UnPressed && _selectedControl != null)
            {
                _selectedControl = null;
            }
        }

        #endregion Private Implementation
    }

    /// <summary>
    /// Carries one variable id and its new value, which the view model passes on to each screen.
    /// </summary>
    public class VaribleEventArgs : EventArgs
    {
        public Guid Variable { get; }
        public object Value { get; }
        public VaribleEventArgs(Guid variable, object value)
        {
            Variable = variable;
            Value = value;
        }
    }
}
