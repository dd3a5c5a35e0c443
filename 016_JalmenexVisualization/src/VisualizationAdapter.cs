/*
 * The adapter plugs the visualization module into the host application. Initialize builds the JSON
 * options, data and module proxies, factories, the screens tree view, the module facade and the
 * screens manager presenter and view. It then docks the manager panel on the left and routes tree
 * view events to the presenter. Serialization, deserialization and tree presenter creation all
 * pick their implementation from the device family's VersionContainers value, and the data work is
 * done by the manager view. Members that use the view, presenter or proxies depend on Initialize
 * having run first. Dispose tears these down and then raises Disposed, which unregisters the dock
 * panel.
 */
using CommandProcessor;
using Nevron.Collections;
using Nevron.Collections.ListViewData;
using Nevron.GraphicsCore;
using Nevron.Licensing;
using Nevron.UI.Drawing;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Editors;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.General.Extensions;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.ApplicationLayer.CopyPaste;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.Infrastructure;
using Jalmenex.Visualization.Infrastructure.Adapters;
using Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2;
using Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters;
using Jalmenex.Visualization.Infrastructure.Details.Serialization;
using Jalmenex.Visualization.Infrastructure.Details.Services;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Properties;
using Jalmenex.Visualization.Proxies;
using Jalmenex.Visualization.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using VisualizationContext.Messages;
using Jalmenex.Compiling;

namespace Jalmenex.Visualization
{
    [Serializable]
    public sealed class VisualizationAdapter : IModuleVisualization, ICommandProcessor, IVisualizationFacade, IDisposable
    {
        #region Constants

        /// <summary>
        /// Ширина менеджера экранов
        /// </summary>
        private const int WidthManagerScreensPanel = 300;

        /// <summary>
        /// Fallback product version, used when the entry assembly has no location or its file
        /// version info has no ProductVersion.
        /// </summary>
        private const string DefaultSerializerVersion = "1.0.0";

        #endregion

        #region fields

        /// <summary>
        /// Only the host reference is marked NonSerialized; the remaining fields take part in
        /// binary serialization of the adapter.
        /// </summary>
        [NonSerialized]
        private IHostContract _host;
        /// <summary>
        /// Kept from Initialize so that graphic deserialization for container version 2 can receive
        /// it.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Created by ScreensManagerPresenterFactory in Initialize; handles the tree view events
        /// and the update command actions.
        /// </summary>
        private IScreensManagerPresenter _screensManagerPresenter;

        /// <summary>
        /// Shared by the module facade factory and the version 2 deserialization processors.
        /// </summary>
        private ICheckFileExistenceService _checkFileExistenceService;

        /// <summary>
        /// Данные для отображения
        /// </summary>
        private VisualDataProxy _visualData;

        /// <summary>
        /// Filled through the callback handed to the presenter factory in Initialize; Dispose
        /// disposes each entry.
        /// </summary>
        private readonly List<IDisposable> _eventHandlerRegistrations = new List<IDisposable>();

        private ScreensManagerView _managerView;
        /// <summary>
        /// Built once in Initialize with custom converters; the JSON symbol processors for
        /// container versions below 2 use it.
        /// </summary>
        private JsonSerializerOptions _serializerOptions;

        private ControlElementFactory _controlElementFactory;

        private VisualizationTreeView _visualizationTreeView;

        private VisualizationModuleProxy _visualizationModuleProxy;
        /// <summary>
        /// Left null until the TransitionVariableReferenceFactory property first creates it.
        /// </summary>
        private TransitionVariableReferenceFactory _transitionVariableReferenceFactory;
        private ICommandProcessor _logicContextCommandProcessor;

        private BaseVisualizationModuleFacade _visualizationModuleFacade;
        private IMainFrameFacade _mainFrameFacade;
        private NDockingPanel _screenManagerPanel;

        /// <summary>
        /// Makes repeated Dispose calls return without doing anything.
        /// </summary>
        private bool disposed;

        #endregion

        #region IModuleVisualization Members

        public IHostContract Host => _host;

        public VisualDataProxy VisualData => _visualData;

        /// <summary>
        /// The factory is created on first access through ??=, and later reads return that same
        /// instance.
        /// </summary>
        public TransitionVariableReferenceFactory TransitionVariableReferenceFactory =>
            _transitionVariableReferenceFactory ??=
            new TransitionVariableReferenceFactory();

        public IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions()
        {
            // Relies on _managerView, which only exists after Initialize.
            return _managerView.GetTreeNodeDescriptions();
        }

        /// <summary>
        /// Инициализация модуля
        /// </summary>
        public void Initialize(IMainFrameFacade mainFrameFacade, IHostContract host, IEventAggregator eventAggregator)
        {
            _mainFrameFacade = mainFrameFacade;
            _host = host;

            // Converters are listed in order, and System.Text.Json uses the first one whose
            // CanConvert accepts a type.
            _serializerOptions = new JsonSerializerOptions
            {
                WriteIndented = true,
                Converters =
                {
                    new Infrastructure.Adapters.JsonConverters.ImageConverter(), new ObjectToInferredTypesConverter(), new TransitionConditionConverter(),
                    new ElementConverter(), new ElementPropertyConverter(), new PrimitiveConverter()
                }
            };

            // The device description is requested from the host several times in this method, not
            // cached.
            _visualData = new VisualDataProxy(host.GetDeviceDescription(), host.GetVisualizationResources());
            _visualizationModuleProxy = new VisualizationModuleProxy(host.GetDeviceDescription());
            _logicContextCommandProcessor = new LogicContextCommandProcessor(_visualizationModuleProxy);
            _eventAggregator = eventAggregator;
            _checkFileExistenceService = new CheckFileExistenceService();
            // The control element factory is built from the element list of the visual data proxy
            // created just above, so it must follow that line.
            _controlElementFactory = new ControlElementFactory(VisualData.GetVisualElements());

            // GetEntryAssembly can return null, for example when the process is started from
            // unmanaged code, and then the default version is used.
            var location = Assembly.GetEntryAssembly()?.Location;
            var currentVersionString = location == null
                ? DefaultSerializerVersion
                : FileVersionInfo.GetVersionInfo(location).ProductVersion ?? DefaultSerializerVersion;

            // Only the first three dot-separated parts are kept; "2.5.1.1234" becomes "2.5.1". If
            // the result still fails to parse, say "1.2.3-rc", currentVersion stays null and the
            // clipboard tool receives null.
            currentVersionString = string.Join(".", currentVersionString.Split('.').Take(3));
            Version.TryParse(currentVersionString, out var currentVersion);

            var clipboardTool =
                new Infrastructure.Details.Series200.ClipboardTool(_host, _controlElementFactory, currentVersion);

            var screenshotShapeFactory = new ScreenshotShapeFactory(this);
            var copyPasteService =
                new ScreenCopyPasteService(host, clipboardTool, _controlElementFactory, screenshotShapeFactory);

            var factory = new VisualizationModuleFacadeFactory(host, this, copyPasteService, _checkFileExistenceService);

            var deviceDescription = _host.GetDeviceDescription();
            var versionContainers = deviceDescription.DeviceFamily.VersionContainers;

            // CreateTreePresenter reads _visualizationModuleProxy for container version 2, so the
            // proxy must be assigned earlier in this method.
            _visualizationTreeView = new VisualizationTreeView(
                CreateTreePresenter(new ExtractDropInfoService()))
            {
                StrokeInfo = {Draw = false},
                AllowDrop = true,
                ShowDragDropHints = true,
                EnableDragDropAutoScroll = true,
                ItemDragDropMode = ItemDragDropMode.CopyMove,
                Dock = DockStyle.Fill,
                SelectionMode = ItemSelectionMode.Many,
            };

            // The facade receives the finished tree view, so the view has to be built before this
            // call.
            _visualizationModuleFacade =
                factory.Create(versionContainers, _visualizationTreeView, _visualizationModuleProxy, eventAggregator);

            var factoryPresenter = new ScreensManagerPresenterFactory(host, this, copyPasteService,
                _visualizationModuleFacade);

            // Each event handler registration the presenter makes is captured here so Dispose can
            // release it.
            _screensManagerPresenter = factoryPresenter.Create(_visualizationTreeView, _visualizationModuleProxy,
                eventAggregator, registration => _eventHandlerRegistrations.Add(registration));

            _managerView = new ScreensManagerView(_screensManagerPresenter) {Dock = DockStyle.Fill};

            // CreateScreensManagerPanel also subscribes to this adapter's Disposed event to
            // unregister the panel.
            _screenManagerPanel = CreateScreensManagerPanel(_managerView, mainFrameFacade);

            mainFrameFacade.AddDockPanel(_screenManagerPanel, DockStyle.Left);

            var commandCollection = new Managers.CommandCollection(false);
            var commandManager = _host.GetCommandManager();

            // The callback ignores the collection argument and runs every update action the
            // presenter supplies.
            commandManager.AddCollection(commandCollection, collection =>
            {
                foreach (var action in _screensManagerPresenter.GetUpdateCommandActions())
                {
                    action();
                }
            });

            // The command collection lives as long as the tree view and is removed from the
            // command manager when the view is disposed.
            _visualizationTreeView.Disposed += (a, b) =>
            {
                commandManager.RemoveCollection(commandCollection);
            };
            _visualizationTreeView.MouseDown += (sender, args) =>
            {
                // The mouse Y position is turned into the visible tree node under the cursor
                // before it reaches the presenter.
                _screensManagerPresenter.OnTreeNodeMouseDown(_visualizationTreeView.VisibleNodeFromY(args.Y), args);
            };

            _visualizationTreeView.ItemNotify += (sender, data) =>
            {
                _screensManagerPresenter.OnTreeViewItemNotify(data);
            };

            _visualizationTreeView.ItemDrag += (sender, args) =>
            {
                // For drags, the node is found from the drag's mouse position rather than from a
                // separate mouse event.
                _screensManagerPresenter.OnTreeNodeItemDrag(_visualizationTreeView.VisibleNodeFromY(args.MousePosition.Y), args);
            };

            _visualizationTreeView.ItemDragDroping += (o, args) => _screensManagerPresenter.OnTreeViewItemDragDroping(args);
            // Resizes and scroll bar visibility changes both reposition the presenter's help
            // label.
            _visualizationTreeView.Resize += (a, b) => _screensManagerPresenter.CorrectHelpLabelLayout();
            _visualizationTreeView.BackColorChanged += (a, args) => _screensManagerPresenter.OnTreeViewBackColorChanged();
            _visualizationTreeView.KeyDown += (sender, args) => _screensManagerPresenter.OnTreeViewKeyDown(args);
            _visualizationTreeView.VScrollBar.VisibleChanged += (sender, args) => _screensManagerPresenter.CorrectHelpLabelLayout();
        }

        /// <summary>
        /// Reloads the view data and, when firstScreenEdit is true, shows the default page.
        /// </summary>
        public void InitializeScreensManager(bool firstScreenEdit = false)
        {
            try
            {
                _managerView.ResetData();
                if (firstScreenEdit)
                {
                    _managerView.ShowDefaultPage();
                }
            }
            catch (Exception ex)
            {
                // Only the message is carried over, so the original exception type and stack trace
                // are not attached.
                throw new InvalidOperationException(ex.Message);
            }
        }

        public void EnableScreenManager()
        {
            _managerView.Enabled = true;
        }

        public void DisableScreenManager()
        {
            _managerView.Enabled = false;
        }

        /// <summary>
        /// Only container versions 1 and 2 are accepted here, and any other value makes Initialize
        /// throw NotSupportedException. The serialization methods map every value below 2 to the
        /// symbol processors.
        /// </summary>
        private IVisualizationTreePresenter CreateTreePresenter(IExtractDropInfoService extractDropInfoService)
        {
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                    case 1:
                        return new Jalmenex.Visualization.Presenters.Series200.VisualizationTreePresenter(
                            extractDropInfoService);
                    case 2:
                        return
                            new Jalmenex.Visualization.Presenters.ContainersVer2.VisualizationTreePresenter(
                                _visualizationModuleProxy, extractDropInfoService);
                    default:
                        throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The panel is 300 pixels wide both pinned and auto-hidden, and it cannot be dragged or
        /// floated.
        /// </summary>
        private NDockingPanel CreateScreensManagerPanel(Control content, IMainFrameFacade mainFrameFacade)
        {
            var panel = new NDockingPanel
            {
                TabInfo = {AutoHideSize = new Size(WidthManagerScreensPanel, 0)},
                SizeInfo = {PrefferedSize = new Size(WidthManagerScreensPanel, 0)},
                Permissions =
                {
                    AllowDrag = false,
                    AllowFloat = false
                }
            };
            panel.Controls.Add(content);
            panel.Text = Resources.String23;

            // Ties the panel's unregistration to this adapter's Dispose rather than to the panel
            // itself.
            Disposed += (a, b) => mainFrameFacade.UnregisterDockPanel(panel);
            return panel;
        }

        /// <summary>
        /// Toggles the command's check mark first and then acts on the new state. Checking restores
        /// the 300 pixel width and docks the panel on the left again; unchecking closes it.
        /// </summary>
        private static void OnScrManagerCmdClick(NCommand command, NDockingPanel panel,
            IMainFrameFacade mainFrameFacade)
        {
            command.Checked = !command.Checked;

            if (command.Checked)
            {
                panel.SizeInfo.PrefferedSize = new Size(WidthManagerScreensPanel, 0);
                mainFrameFacade.AddDockPanel(panel, DockStyle.Left);
            }
            else
            {
                panel.Close();
            }
        }

        private static void OnScrManagerPanelState(NCommand command, Control panel)
        {
            // Runs on QueryUIState so the check mark follows the panel's actual visibility,
            // including when the panel is closed by other means.
            command.Checked = panel.Visible;
        }

        /// <summary>
        /// Container versions below 2 get binary symbol serialization, and version 2 gets the
        /// graphic processor built over the module proxy.
        /// </summary>
        public IEnumerable<byte> Serialize()
        {
            ISerializeCommandProcessor commandProcessor;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    commandProcessor = new SerializeSymbolsAsBinaryCommandProcessor();
                    break;
                case 2:
                    commandProcessor = new SerializeGraphicCommandProcessor(_visualizationModuleProxy);    
                    break;
                default:
                    throw new NotSupportedException();
            }
            
            return _managerView.Serialize(commandProcessor);
        }

        /// <summary>
        /// For container version 2 this uses the same graphic processor as Serialize, so both
        /// methods produce output the same way there.
        /// </summary>
        public IEnumerable<byte> SerializeToJson()
        {
            ISerializeCommandProcessor commandProcessor;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    commandProcessor = new SerializeSymbolsAsJsonCommandProcessor(_serializerOptions); 
                    break;
                case 2:
                    commandProcessor = new SerializeGraphicCommandProcessor(_visualizationModuleProxy);    
                    break;
                default:
                    throw new NotSupportedException();
            }
            return _managerView.Serialize(commandProcessor);
        }

        /// <summary>
        /// For versions below 2, the binary symbol deserializer is wrapped so this adapter can
        /// finish initialization after reading. Unlike DeserializeFromJson, exceptions here
        /// propagate unchanged.
        /// </summary>
        public void Deserialize(IEnumerable<byte> data)
        {
            IDeserializeCommandProcessor commandProcessor;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    commandProcessor = new InitializeAfterDeserializationFromBinary(
                        new DeserializeSymbolsAsBinaryCommandProcessor(), this);
                    break;
                case 2:
                    commandProcessor = new DeserializeGraphicCommandProcessor(_visualizationModuleProxy, 
                        _eventAggregator, 
                        _host, _checkFileExistenceService);   
                    break;
                default:
                    throw new NotSupportedException();
            }
            
            _managerView.Deserialize(data, commandProcessor);
        }

        /// <summary>
        /// For versions below 2, the JSON symbol deserializer gets the serializer options, this
        /// adapter and the control element factory, and it is wrapped together with the host.
        /// </summary>
        public void DeserializeFromJson(IEnumerable<byte> data)
        {
            IDeserializeCommandProcessor commandProcessor;
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case < 2:
                    commandProcessor = new InitializeAfterDeserializationFromJson(
                        new DeserializeSymbolsAsJsonCommandProcessor(_serializerOptions, 
                            this, _controlElementFactory), this, _host);
                    break;
                case 2:
                    commandProcessor = new DeserializeGraphicCommandProcessor(_visualizationModuleProxy, 
                        _eventAggregator,
                        _host, _checkFileExistenceService);
                    break;
                default:
                    throw new NotSupportedException();
            }
            
            try
            {
                _managerView.Deserialize(data, commandProcessor);
            }
            catch (Exception e)
            {
                // Failures are rethrown as InvalidOperationException carrying only the original
                // message.
                throw new InvalidOperationException(e.Message);
            }
        }

        /// <summary>
        /// Analysis of the screens is done entirely by the manager view through the builder facade.
        /// </summary>
        public IVisualObject Compiling(IBuilderFacade buildingFacade)
        {
            return _managerView.AnaliseVisualization(buildingFacade);
        }

        /// <summary>
        /// The dockManager argument is unused. The command starts checked because Initialize has
        /// already docked the panel.
        /// </summary>
        public NCommandCollection GetCommands(NDockManager dockManager)
        {
            var screenManagerCmd = new NCommand {Checked = true, Properties = {Text = Resources.String73}};
            screenManagerCmd.Click += (a, b) => OnScrManagerCmdClick(screenManagerCmd, _screenManagerPanel, _mainFrameFacade);
            screenManagerCmd.QueryUIState += (a, b) => OnScrManagerPanelState(screenManagerCmd, _screenManagerPanel);

            return new NCommandCollection
            {
                screenManagerCmd
            };
        }

        /// <summary>
        /// When there are no visualization references, the returned task holds null rather than an
        /// empty sequence. Otherwise the task returns a deferred Where query, so IsValid is
        /// evaluated when the caller enumerates the result, not inside the task. The token can only
        /// stop the task from starting.
        /// </summary>
        public Task<IEnumerable<BaseReferenceToVariableDescriptor>> CheckVariableReferences(
            IEnumerable<BaseReferenceToVariableDescriptor> references, CancellationToken cancellationToken)
        {
            var visualReferences = references.OfType<BaseVariableRefFromVisualization>().ToList();
            return visualReferences.Count == 0
                ? Task.FromResult(default(IEnumerable<BaseReferenceToVariableDescriptor>))
                : Task<IEnumerable<BaseReferenceToVariableDescriptor>>.Factory
                    .StartNew(() => visualReferences.Where(item => !item.IsValid(this)), cancellationToken);
        }

        /// <summary>
        /// Sizes are computed by the manager view from the two byte collections passed in.
        /// </summary>
        public int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            return _managerView.GetAllocatedSize(visualizationData, constantData);
        }

        public void ReleaseVisualizationResources()
        {
            // This and the next two update methods do nothing when the facade does not implement
            // IUpdateVisualizationModule.
            if (_visualizationModuleFacade is IUpdateVisualizationModule module) module.ReleaseVisualizationResources();
        }

        public void UpdateByDisplayDescriptor(DeviceDescription deviceDescription, string binTemporaryPath)
        {
            if (_visualizationModuleFacade is IUpdateVisualizationModule module)
                module.UpdateByDisplayDescriptor(deviceDescription, binTemporaryPath);
        }

        public void ReloadVisualizationResources()
        {
            if (_visualizationModuleFacade is IUpdateVisualizationModule module)
                module.ReloadVisualizationResources();
        }


        /// <summary>
        /// Filtering is lazy, so the sequence is only evaluated when the caller enumerates it.
        /// </summary>
        public IEnumerable<BaseReferenceToVariableDescriptor> SelectVisualizationReferencesFrom(
            IEnumerable<BaseReferenceToVariableDescriptor> references) => references.OfType<BaseVariableRefFromVisualization>();

        #endregion

        #region ICommandProcessor Members

        
        public CommandResult Handle(Command command)
        {
            // Commands go to the LogicContextCommandProcessor that Initialize built over the
            // module proxy.
            return _logicContextCommandProcessor.Handle(command);
        }

        #endregion

        /// <summary>
        /// Raised once at the end of Dispose; the screens manager panel uses it to unregister from
        /// the main frame.
        /// </summary>
        internal event EventHandler Disposed;

        private void FireDisposed()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Teardown order: presenter tabs are closed before the view is disposed, then the module
        /// proxy and event registrations are released. If any step throws, disposed stays false and
        /// Disposed is not raised.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            
            _screensManagerPresenter.CloseTabs();
            _managerView.Dispose();
            _visualizationModuleProxy.Dispose();
            
            // Releasing the registrations detaches the presenter's handlers from the event
            // aggregator.
            _eventHandlerRegistrations.ForEach(item => item.Dispose());

            FireDisposed();
            // The flag is set only after Disposed has fired, so subscribers still see the adapter
            // as not yet disposed.
            disposed = true;
        }
        
    }
}
