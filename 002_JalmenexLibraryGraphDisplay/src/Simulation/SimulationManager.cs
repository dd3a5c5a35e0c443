/*
 * Manages the simulation window and its SimulationService for one host. The constructor registers
 * a toolbar command under a fresh Guid and subscribes to two messenger messages, and Dispose
 * undoes all three. StartSimulation gathers the screens, stops any running simulation, then builds
 * the service, view model and window from the dimensions and device buttons held at that moment.
 * StopSimulation records the window's bounds and visibility in _viewState before closing it, and
 * the next start reapplies them, so position, size and hidden state carry over between runs.
 */
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    internal class SimulationManager : ISimulationManager, IDisposable
    {
        private readonly IHostSimulation _host;
        private readonly string _resourcesPath;
        private readonly IReadOnlyThemeManager _themeManager;
        private readonly IMessenger _messenger;
        private readonly ISimulationViewModelFactory _simulationViewModelFactory;
        private readonly SimulationDisplayType _simulationDisplayType;
        private readonly Guid _showSimulationViewCommandId;
        /// <summary>
        /// Width, height and the device buttons below are read only when a simulation starts, so
        /// changes made through UpdateScreenDimensions or the messenger take effect at the next
        /// start.
        /// </summary>
        private uint _deviceScreenWidth;
        private uint _deviceScreenHeight;
        private Window _simulationView;
        /// <summary>
        /// Null until the first StopSimulation that finds a window; after that it holds the bounds
        /// and hidden flag to restore.
        /// </summary>
        private LastViewState? _viewState;
        private IEnumerable<DeviceButtonConfiguration> _deviceButtons;

        public SimulationManager(
            IHostSimulation host,
            uint deviceScreenWidth,
            uint deviceScreenHeight,
            string resourcesPath,
            IEnumerable<DeviceButtonConfiguration> deviceButtons,
            IReadOnlyThemeManager themeManager,
            IMessenger messenger,
            ISimulationViewModelFactory simulationViewModelFactory,
            SimulationDisplayType simulationDisplayType)
        {
            _host = host;
            _deviceScreenWidth = deviceScreenWidth;
            _deviceScreenHeight = deviceScreenHeight;
            _resourcesPath = resourcesPath;
            _deviceButtons = deviceButtons;
            _themeManager = themeManager;
            _messenger = messenger;
            _simulationViewModelFactory = simulationViewModelFactory ?? throw new ArgumentNullException(nameof(simulationViewModelFactory));
            _simulationDisplayType = simulationDisplayType;

            // A fresh id for each instance lets OnHostToolbarCommandExecuted ignore toolbar
            // commands that belong to anything else.
            _showSimulationViewCommandId = Guid.NewGuid();

            _messenger.Register<SimulationManager, HostToolbarCommandExecutedMessage>(this, (r, m) => { r.OnHostToolbarCommandExecuted(m); });

            _messenger.Register<SimulationManager, UpdateDeviceButtonsMessage>(this,
                (recipient, message) => recipient.OnUpdateDeviceButtons(message));

            _host.AddSimulationWindowViewCommand(
                $"<b>{Properties.Resources.SimulationViewTitle}</b><br/>{Properties.Resources.SimulationViewDescription}",
                Resources.OpenSimulationWindow_24,
                _showSimulationViewCommandId);
        }

        public ISimulationStatusListener Service { get; private set; }

        public void UpdateScreenDimensions(uint screenWidth, uint screenHeight)
        {
            _deviceScreenWidth = screenWidth;
            _deviceScreenHeight = screenHeight;
        }

        public void ResetSimulation()
        {
            Service?.Reset();
        }

        public void ShowView()
        {
            // Only activates the window; unlike the toolbar handler, it neither shows a hidden
            // window nor restores a minimized one.
            _simulationView?.Activate();
        }

        public void StartSimulation(
            IEnumerable<ITreeNode> groups,
            IReadOnlyTransitionRepository transitionRepository,
            IEnumerable<IVariable> variables,
            IntPtr ownerWindowHandle)
        {
            var arrayGroups = groups.ToArray();

            // Screens are taken only from the direct children of the given groups that are screen
            // nodes; deeper descendants are not searched.
            IUserGraphicScreen[] screens = arrayGroups
                .SelectMany(g => g.Children)
                .OfType<IScreenTreeNodeModel>()
                .Select(m => m.ScreenModel)
                .ToArray();

            // With no screens nothing changes, and a simulation already running keeps its service
            // and window.
            if (screens.Length == 0) return;

            // A second start without a stop closes the earlier window first.
            StopSimulation();

            var service = new SimulationService(_host, screens, transitionRepository, variables);
            Service = service;

            var viewModel = new SimulationViewModel(
                service,
                arrayGroups,
                _deviceScreenWidth,
                _deviceScreenHeight,
                _resourcesPath,
                _deviceButtons,
                _themeManager,
                _simulationViewModelFactory,
                _simulationDisplayType);

            _simulationView = new SimulationView
            {
                DataContext = viewModel
            };
            SetupWindow();

            void SetupWindow()
            {
                // The Closing handler turns the close button into a hide, so the window object
                // stays alive for the toolbar command.
                _simulationView.Closing += OnSimulationViewClosing;

                // Lets the modeless WPF window receive keyboard input when it is opened from a
                // Windows Forms host.
                ElementHost.EnableModelessKeyboardInterop(_simulationView);
                // Making the host's window the owner keeps this window above it and minimizes it
                // together with it.
                new WindowInteropHelper(_simulationView).Owner = ownerWindowHandle;

                if (_viewState is { } v)
                {
                    _simulationView.Left = v.X;
                    _simulationView.Top = v.Y;
                    _simulationView.Width = v.Width;
                    _simulationView.Height = v.Height;

                    // A window that was hidden when the last simulation stopped is created hidden
                    // again at its old bounds and stays hidden until the toolbar command shows it.
                    if (!v.IsClosed)
                    {
                        _simulationView.Show();
                    }
                }
                else
                {
                    _simulationView.Show();
                }
            }
        }

        public void StopSimulation()
        {
            if (_simulationView is not null)
            {
                // RestoreBounds gives the normal-state rectangle even while the window is
                // minimized or maximized: Left 100, Top 50, Width 800 and Height 600 are stored
                // and set again on the next start. It is empty for a window that was never shown,
                // and then the previous bounds are kept and only the hidden flag is refreshed.
                var bounds = _simulationView.RestoreBounds;
                _viewState = bounds.IsEmpty && _viewState is { } last
                    ? new LastViewState(last.Width, last.Height, last.X, last.Y, !_simulationView.IsVisible)
                    : new LastViewState(
                        bounds.Width,
                        bounds.Height,
                        bounds.Left,
                        bounds.Top,
                        !_simulationView.IsVisible);

                // The handler is removed before Close because it would otherwise cancel the close
                // and only hide the window.
                _simulationView.Closing -= OnSimulationViewClosing;
                _simulationView.Close();
                _simulationView = null;
            }

            // Service is cleared even when no window existed, which turns ResetSimulation into a
            // no-op.
            Service = null;
        }

        private void OnSimulationViewClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            _simulationView.Hide();
        }

        private void OnHostToolbarCommandExecuted(HostToolbarCommandExecutedMessage message)
        {
            if (message.Id == _showSimulationViewCommandId)
            {
                if (_simulationView is null)
                {
                    return;
                }
                // A minimized window is restored first, because Show alone leaves it minimized.
                if (_simulationView.WindowState == WindowState.Minimized)
                {
                    _simulationView.WindowState = WindowState.Normal;
                }
                _simulationView.Show();
                _ = _simulationView.Activate();
            }
        }

        private void OnUpdateDeviceButtons(UpdateDeviceButtonsMessage message)
        {
            _deviceButtons = message.DeviceButtons;
        }

        public void Dispose()
        {
            // Stops first, so the window is closed and its bounds recorded before the toolbar
            // command and the message subscriptions are removed.
            StopSimulation();
            _host.RemoveSimulationWindowViewCommand(_showSimulationViewCommandId);
            _messenger.UnregisterAll(this);
        }

        private readonly struct LastViewState
        {
            public LastViewState(double width, double height, double x, double y, bool isClosed)
            {
                Width = width;
                Height = height;
                X = x;
                Y = y;
                IsClosed = isClosed;
            }

            public double Width { get; }

            public double Height { get; }

            public double X { get; }

            public double Y { get; }

            public bool IsClosed { get; }
        }
    }
}
