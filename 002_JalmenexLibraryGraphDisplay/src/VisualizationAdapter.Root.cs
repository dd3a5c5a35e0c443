using CommandProcessor;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Services;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Compilation;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Facades;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Persistency.Converters;
using Jalmenex.LibraryGraphDisplay.Persistency.Translators;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Jalmenex.LibraryGraphDisplay.Tree;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// The module's composition root: the command processor the host (016's VisualizationModuleProxy)
    /// talks to, and for each new or loaded project the tree with its display facade, serializer,
    /// variable bindings, simulator, host bridge and host event handler.
    /// </summary>
    public partial class VisualizationAdapter : IVisualizationAdapter, IManageVisualizationResources, IUpdateScreenDimensions,
        ISimulationManagerProvider, IScreenNameService, IDisposable
    {
        /// <summary>
        /// One messenger for the whole process, shared by every project's objects; this is why
        /// Dispose has to unregister recipients.
        /// </summary>
        private readonly IMessenger _messenger = WeakReferenceMessenger.Default;
        private readonly IDialogMessageService _dialogMessageService = new MessageBoxDialogService();
        private readonly IStyleProvider _styleProvider = new DefaultStyleProvider();
        private readonly IStyleRepository _styleRepository;
        private IDisplayFacade _displayFacade;
        private IVariablesReferencesManager _referencesManager;
        private ISimulationManager _simulationManager;
        private TransitionsConsistencyService _transitionsConsistencyService;
        private IDisposable _hostEventsRegistration;

        /// <summary>
        /// The style repository is made once, so styles outlive each project's tree.
        /// </summary>
        private VisualizationAdapter()
        {
            _styleRepository = new StyleRepository(_styleProvider);
        }

        /// <summary>
        /// The module as the host sees it: commands in, results out.
        /// </summary>
        internal static ICommandProcessor CreateCommandProcessor()
        {
            var adapter = new VisualizationAdapter();
            // The adapter itself fills several of the processor's roles, and the processor's
            // services share its dialog service and messenger.
            return new VisualizationCommandProcessor(adapter, new DeserializeVizualizationTreeService(), adapter._dialogMessageService, adapter,
                new ApplicationLayer.RearrangeControlsService(), adapter, adapter, new LoadDeviceEditorConfigurationService(),
                new UpdateDeviceButtonsService(adapter._dialogMessageService, adapter._messenger), new ApplicationLayer.Simulation.RearrangeControlsService(),
                adapter._messenger, new ImportStyleToProjectService(adapter._styleRepository, adapter._styleProvider), adapter._styleRepository);
        }

        internal string DevicePackageLocation { get; set; }

        internal VisualizationHost VisualizationHost { get; private set; }

        internal VisualizationTreeModel VisualizationTree { get; private set; }

        /// <summary>
        /// Empty until the first tree is created.
        /// </summary>
        internal IEnumerable<LibraryGroup> LibraryGroupDescriptors { get; private set; } = Enumerable.Empty<LibraryGroup>();

        internal CompilationResourcesManager Build()
        {
            var manager = new CompilationResourcesManager();
            // Needs a tree from CreateDefaultVisualTree or CreateDeserializedVisualTree first;
            // before that _displayFacade is null.
            _displayFacade.BuildVisualization(manager, VisualizationTree);
            return manager;
        }

        internal CalculateDeviceMemoryUsageResult CalculateDeviceMemoryUsage() => _displayFacade.CalculateDeviceMemoryUsage(VisualizationTree);

        public VisualizationTreeModel CreateDefaultVisualTree(IEventAggregator eventAggregator, ICommandProcessor externalProcessor, IDisplayDescriptor descriptor)
        {
            var tree = CreateTree(eventAggregator, externalProcessor, descriptor, out var displayType);
            tree.LoadDefaultTree(displayType);
            return tree;
        }

        public VisualizationTreeModel CreateDeserializedVisualTree(IEventAggregator eventAggregator, ICommandProcessor externalProcessor,
            IDisplayDescriptor descriptor, byte[] data)
        {
            var tree = CreateTree(eventAggregator, externalProcessor, descriptor, out var displayType);
            tree.Deserialize(data, displayType);
            return tree;
        }

        /// <summary>
        /// VisualizationHost is null until a tree has been created.
        /// </summary>
        public void NotifyVariableReferencesRestored(VariableReferencesData referencesData) => VisualizationHost.VariableReferncesRestored(referencesData);

        public VariableReferencesData InitializeControlsBindingInfo(IEnumerable<IControl> controls, Guid screenId)
            => _referencesManager.InitializeControlsBindingInfo(controls, screenId);

        public VariableReferencesData InitializeTransitionsInfo(IEnumerable<ITransitionByVariable> transitions)
            => _referencesManager.InitializeTransitionsBindingInfo(transitions);

        public ISimulationManager GetSimulationManager() => _simulationManager;

        public string GetScreenNameById(Guid screenId) => VisualizationTree.GetScreenNameById(screenId);

        public void DisposeResources() => _displayFacade.DisposeResources();

        /// <summary>
        /// The display's native libraries, where the host puts them for this process.
        /// </summary>
        public void ReloadResources() => _displayFacade.ReloadResourcesFrom(Path.Combine(System.Windows.Forms.Application.UserAppDataPath, "Bin",
            System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), "PR"));

        /// <summary>
        /// The project's host bridge, bindings and transitions stop listening (the messenger is shared), and the
        /// display's resources are freed.
        /// </summary>
        public void Dispose()
        {
            // Also called at the start of every CreateTree. On the first call the fields are still
            // null, which is why every step here checks for null.
            _hostEventsRegistration?.Dispose();
            (_displayFacade as IDisposable)?.Dispose();
            new object[] { VisualizationHost, _referencesManager, _transitionsConsistencyService }.Where(recipient => recipient != null).ToList()
                .ForEach(_messenger.UnregisterAll);
        }

        public void UpdateScreenDimensions(uint width, uint height)
        {
            ScreenWidth = width;
            ScreenHeight = height;
        }

        /// <summary>
        /// Everything one project's tree works with, for the display the host describes: a screens
        /// display (with the low-resources system group) or a slots display.
        /// </summary>
        private VisualizationTreeModel CreateTree(IEventAggregator eventAggregator, ICommandProcessor externalProcessor, IDisplayDescriptor descriptor,
            out string displayType)
        {
            // The previous project's objects stop listening first, so they do not answer messages
            // on the shared messenger meant for the new project.
            Dispose();
            UpdateScreenDimensions((uint)descriptor.Width, (uint)descriptor.Height);
            var isSlots = descriptor is SlotDisplayDescriptor;
            var kind = isSlots ? DisplayTypes.Slot : DisplayTypes.Graphic;
            // Screen displays always get the low-resources type name; kind is the module's own
            // enum for the same choice.
            displayType = isSlots ? GraphicInterfaces.DisplayTypes.SlotDisplay : GraphicInterfaces.DisplayTypes.GraphicDisplayLowResources;

            // Assigned before anything else, and IocProvider is pointed at the new host for every
            // tree.
            var host = VisualizationHost = new VisualizationHost(eventAggregator, externalProcessor, _messenger, DevicePackageLocation);
            IocProvider.SetUp(_messenger, host);
            var themeManager = new GraphicThemeManager();
            var variableSelector = new VariableSelector(host);
            var transitionsRepository = new TransitionsRepository();
            // The adapter is passed as the screen-name service, and GetScreenNameById reads
            // VisualizationTree, which is assigned only further down.
            var referencesManager = _referencesManager = new VariablesReferencesManager(new VariableReferencePathResolver(this), host, _messenger);
            var templates = new VisualDataProxy(string.Empty, descriptor).GetVisualElements().ToList();
            // DevicePackageLocation must be set beforehand; Path.Combine throws
            // ArgumentNullException on null.
            var configuration = new LoadDeviceEditorConfigurationService().LoadFromFile(Path.Combine(DevicePackageLocation, descriptor.AdditionalConfigurationFile));
            var formatterFactory = new FormatterFactory(configuration, variableSelector, themeManager);
            var containerFileService = new VisualizationContainerFileService(configuration, DevicePackageLocation);
            var imageRepository = new InfrastructureLayer.Adapters.Images.ImageRepository();
            var outOfScreen = new ControlOutOfScreenSpecification();
            // This assembly's version is handed to both the clipboard serializer and the project
            // serializer.
            var version = typeof(VisualizationAdapter).Assembly.GetName().Version;
            // UpdatePropertiesServicesFactory waits for UpdateHorizontalAlignmentService, which no file holds: its other services.
            var updateServices = new List<IUpdateOutdatedPropertyService> { new UpdateOutdatedColorService(), new UpdateVariableTypeService(), new UpdateOutdatedFontSizeService() };
            // Each of these four instances serves both the screen facade and the simulator below.
            var alphaService = new ChangeAlphaChannelService();
            var paddingService = new CalculatePaddingForControlService(themeManager);
            var imageBindingManager = new ImageBindingManager();
            var loadImageDataService = new LoadImageDataService(imageRepository);

            // The configuration file must match the display kind; the wrong one throws
            // InvalidCastException in these casts.
            _displayFacade = isSlots
                ? new SlotDisplayFacade((SlotsConfiguration)configuration, host, variableSelector, themeManager, referencesManager, descriptor,
                    templates, transitionsRepository, _dialogMessageService, new VisualizationLibraryHandleWrapper(IntPtr.Zero), formatterFactory,
                    containerFileService, new DescriptionItemSerializer())
                : new ScreenDisplayFacade(descriptor, host, referencesManager, outOfScreen, (GraphicScreenEditorConfiguration)configuration, templates,
                    transitionsRepository, imageRepository, _messenger, _dialogMessageService, variableSelector, themeManager,
                    new VisualizationLibraryHandleWrapper(IntPtr.Zero), new VisualizationLibraryHandleWrapper(IntPtr.Zero), formatterFactory,
                    containerFileService, new DescriptionItemSerializer(), alphaService, paddingService,
                    new GraphicControlsClipboardSerializer(descriptor, host, version,
                        new ControlStoreModelTranslator(templates, kind, new PropertyValueStoreModelTranslator(host, variableSelector, transitionsRepository),
                            updateServices, new UpdateOutdatedControlNamesService()),
                        new ResourceStoreModelTranslator()),
                    new GraphicControlsLegacyClipboardCompatibilitySerializer(descriptor, version), loadImageDataService,
                    new ImageResourceProvider(imageRepository), imageBindingManager);

            var propertySerializer = new Persistency.Converters.DecoratorConverter(new IPropertySerializer[]
            {
                new Persistency.Converters.VariableDescriptorConverter(host), new ConstantOptionalVariableStateConverter(host), new ColorGroupConverter(),
                new DynamicStringsGroupConverter(), new Persistency.Converters.ActionGroupsConverter(variableSelector, transitionsRepository),
                new MenuElementsCollectionConverter(variableSelector, transitionsRepository), new EnumConverter(), new TrendCollectionConverter(variableSelector)
            });
            // Takes _displayFacade, so it can only be built once the facade exists.
            var serializer = new PersistencyModelSerializer(templates, descriptor, propertySerializer, host, transitionsRepository, themeManager, configuration,
                _messenger, variableSelector, host, version, new ImageRepositorySerializer(imageRepository), _displayFacade,
                new ControlPersistenceTranslator(templates, kind, propertySerializer, updateServices, new UpdateOutdatedControlNamesService()));

            // From here on GetScreenNameById, and with it path resolution, reads this tree.
            var tree = VisualizationTree = new VisualizationTreeModel(new RootNode(themeManager, _messenger),
                new ScreensNodeFactory(_messenger, host, serializer, variableSelector, transitionsRepository, host, _displayFacade), serializer, host,
                referencesManager, _messenger, themeManager, variableSelector, transitionsRepository, host, outOfScreen, _dialogMessageService,
                new CreateDefaultStyleService(_styleRepository, _styleProvider, host), new DuplicateStyleService(_styleRepository, host),
                new ChangeVisualizationStyleService(_styleRepository, _messenger), _styleRepository, new ControlDisplayDataProvider(templates),
                new GroupStyleApplicationService(host, _styleRepository, _messenger,
                    new IStylePropertyRule[] { new BackgroundAlphaRule(), new FillAlphaRule(), new ButtonCornerRadiusRule() }),
                displayType);
            // The tree reaches the facade through ScreensNodeFactory, and the facade gets the tree
            // only now, once both exist.
            _displayFacade.Initialize(tree);
            // Only templates with AddToLibrary appear, one group per group name; both images of a
            // group use the same resource.
            LibraryGroupDescriptors = templates.Where(template => template.AddToLibrary).GroupBy(template => template.GroupNameElement)
                .Select(group => new LibraryGroup(Properties.Resources.ControlImage, Properties.Resources.ControlImage, group.Key,
                    group.Select(template => new LibraryElement(template.CreateElement(kind), template.LibraryElementTitle, template.GroupNameElement,
                        template.LibraryElementDescription, template.LibraryControlImageName)).ToList()))
                .ToList();

            // The simulator shows the device's buttons when the display has them, else it is a touch screen.
            var buttons = (configuration as GraphicScreenEditorConfiguration)?.DeviceButtons ?? new List<DeviceButtonConfiguration>();
            // A slots configuration, or a graphic one without buttons, gives a touch screen.
            var simulationDisplayType = buttons.Any() ? SimulationDisplayType.PushButtonDisplay : SimulationDisplayType.TouchScreenDisplay;
            var heightService = new CalculateHeightForControlWithTextService();
            _simulationManager = new SimulationManager(host, (uint)descriptor.Width, (uint)descriptor.Height, DevicePackageLocation, buttons, themeManager,
                _messenger, new SimulationViewModelFactory(themeManager, simulationDisplayType, new TimeWithUnitConverter(),
                    new CanControlBeSelectedSpecification(), alphaService, heightService, paddingService,
                    new ParameterSimulationViewModelFactory(heightService), imageBindingManager, loadImageDataService),
                simulationDisplayType);
            // Needs the finished tree, and must exist before the host event handler that is given
            // it.
            _transitionsConsistencyService = new TransitionsConsistencyService(transitionsRepository, tree, _messenger, host);
            // The registration is kept so the next Dispose can remove this handler.
            _hostEventsRegistration = eventAggregator.RegisterHandler(new HostEventsHandler(tree, _transitionsConsistencyService, referencesManager,
                transitionsRepository, _simulationManager));
            return tree;
        }

        /// <summary>
        /// What a build hands the host: the resources with their device addresses, and the variables
        /// linked to nodes of the containers.
        /// </summary>
        internal sealed class CompilationResourcesManager : ICompilationResourcesManager
        {
            public List<(int TargetAddress, IEnumerable<byte> Resource, string Name)> Resources { get; } = new();

            public List<(Guid Variable, string TargetContainer, int NodeIndexToLink)> Links { get; } = new();

            /// <summary>
            /// The ushort address is stored widened to int.
            /// </summary>
            public void AddCompiledResource(IEnumerable<byte> resource, ushort resourceTargetAddress, string resourceName)
                => Resources.Add((resourceTargetAddress, resource, resourceName));

            public void AddVariableLinkToNodeInExpFile(Guid variable, string containerName, int nodeIndex, bool isInput)
                => Links.Add((variable, containerName, nodeIndex));
        }
    }
}
