/*
 * Assembles, in its constructor, the services that graphic screen editing needs from a display
 * descriptor and the injected collaborators: screen model and editor view model factories, memory
 * usage calculators and a visualization build chain. The public methods then mostly forward to
 * those services. CalculateDeviceMemoryUsage adds display resource usage for a given root to the
 * ROM usage reported by the resources-memory proxy. BuildVisualization runs the resources build,
 * which wraps the plain visualization build. Initialize points the shared image resource provider
 * at a visualization root and replaces the image-change handler. ReloadResourcesFrom and
 * DisposeResources load and free the two native libraries behind the handle wrappers.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.General;
using Jalmenex.BinaryVisualizationFormat;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators;
using Jalmenex.BinaryVisualizationFormat.Infrastructure;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Compilation;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.MenuElements;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Facades
{
    /// <summary>
    /// Montura la facade de screen sdisplays
    /// </summary>
    class ScreenDisplayFacade : IDisplayFacade, IDisposable
    {
        private readonly IMessenger _messenger;
        private readonly IHostProject _hostProject;
        private readonly IVariableSelector _variableSelector;
        private readonly IReadOnlyThemeManager _themeManager;
        private readonly IRemoveImageService _removeImageService;
        private readonly IDialogMessageService _messageBoxService;
        private readonly ITransitionsRepository _transitionsRepository;
        /// <summary>
        /// The wrapper instance itself is handed to CalculateVisualizationSizeService, so
        /// ReloadResourcesFrom changes its handle in place rather than replacing the object that
        /// service holds.
        /// </summary>
        private readonly ILibraryHandleWrapper _visualizationLibraryHandle;
        private readonly IEditorViewModelFactory _screenEditorViewModelFactory;
        /// <summary>
        /// Handle for the visualization resources library; the same wrapper goes to
        /// UpdateVisuResourcesPointersService and is updated in place by ReloadResourcesFrom.
        /// </summary>
        private readonly ILibraryHandleWrapper _visualizationResourcesLibraryHandle;
        private readonly ICalculateDisplayResourcesService _calculateDisplayResourcesService;
        /// <summary>
        /// Kept as the concrete proxy type so Initialize can give this same instance to
        /// ImageChangesEventHandler and CalculateDeviceMemoryUsage can ask it for ROM usage without
        /// passing a root.
        /// </summary>
        private readonly CalculateVisualizationResourcesMemoryProxy _calculateVisualizationResourcesMemoryService;
        private readonly ImageRepository _imageRepository;
        private readonly ImageResourceProvider _imageResourceProvider;
        private readonly ScreenEditorModelFactory _screenEditorModelFactory;
        private readonly BaseBuildVisualizationService _buildVisualizationService;
        /// <summary>
        /// Not readonly because Initialize replaces it on every call; it stays null until the first
        /// Initialize.
        /// </summary>
        private ImageChangesEventHandler _imageChangesEventHandler;


        public ScreenDisplayFacade(IDisplayDescriptor displayDescriptor, IHostProject hostProject,
            IVariablesReferencesManager variablesReferencesManager,ISpecification<VisualControlModel> controlOutOfScreenSpecification,
            GraphicScreenEditorConfiguration graphicConfiguration, IEnumerable<VisualElementFactory> visualElementFactories,
            ITransitionsRepository transitionsRepository, ImageRepository imageRepository, IMessenger messenger, IDialogMessageService messageBoxService, 
            IVariableSelector variableSelector, IReadOnlyThemeManager themeManager, ILibraryHandleWrapper visualizationLibraryHandle, 
            ILibraryHandleWrapper visualizationResourcesLibraryHandle, IFormatterFactory formatterFactory, 
            IVisualizationContainerFileService visualizationContainerFileService, IDescriptionItemSerializer descriptionItemSerializer,
            ChangeAlphaChannelService changeAlphaChannelService, CalculatePaddingForControlService calculatePaddingForControlService, 
            IGraphicControlsClipboardSerializer graphicControlsClipboardSerializer, 
            IGraphicControlsLegacyClipboardCompatibilitySerializer legacyClipboardCompatibilitySerializer, 
            ILoadImageDataService loadImageDataService,
            ImageResourceProvider imageResourceProvider,
            ImageBindingManager imageBindingManager
            )
        {
            _hostProject = hostProject;

            _themeManager = themeManager;

            _variableSelector = variableSelector;

            _transitionsRepository = transitionsRepository;

            _messenger = messenger;

            _messageBoxService = messageBoxService;

            _visualizationLibraryHandle = visualizationLibraryHandle;

            _visualizationResourcesLibraryHandle = visualizationResourcesLibraryHandle;


            _imageRepository = imageRepository;
            _imageResourceProvider = imageResourceProvider;

            // Created here rather than injected, and passed on to the ViewModelFactory below.
            _removeImageService = new RemoveImageService(_messenger);

            SpecialControlsBuilder controlsBuilder = new SpecialControlsBuilder(visualElementFactories, displayDescriptor, DisplayTypes.Graphic);

            // The display size feeds EqualResizeControlService as (height, width) and
            // PasteControlOnScreenService as (width, height); keep that argument order if either
            // call changes.
            uint availableHeight = (uint)displayDescriptor.Height;
            uint availableWidth = (uint)displayDescriptor.Width;

            BitmapFactory bitmapFactory = new BitmapFactory();

            ImageExtensionProvider imageExtensions = new ImageExtensionProvider();

            Services.CheckImageFilePathService checkImageFilePathService = new Services.CheckImageFilePathService(imageExtensions);

            // Only the screen editor selection service gets the descriptor's ImagePackagePath;
            // both selection services share one ImageExtensionProvider with the path checker.
            ScreenEditorImageSelectionService screenEditorImageSelectionService = new ScreenEditorImageSelectionService(displayDescriptor.ImagePackagePath,imageExtensions);

            LoadingScreenImageSelectionService loadingScreenImageSelectionService = new LoadingScreenImageSelectionService(imageExtensions);
            
            LoadDefaultImageService loadDefaultImageService = new LoadDefaultImageService(_imageRepository, messenger);
            
            // This loader uses the screen editor selection service and is shared by the screen
            // model factory and the ViewModelFactory.
            LoadImageFromFileService loadImageFromFileService = new LoadImageFromFileService(bitmapFactory, screenEditorImageSelectionService, _messageBoxService, checkImageFilePathService, _imageRepository);

            _screenEditorModelFactory = new VisualScreenEditorModelFactory(displayDescriptor,
                _hostProject, variablesReferencesManager, graphicConfiguration, controlsBuilder, _transitionsRepository, visualElementFactories, loadImageFromFileService, _messenger);


            ViewModelFactory viewModelFactory = new ViewModelFactory(_messenger, loadImageFromFileService, _messageBoxService,
                new CalculateControlCenterService(), _removeImageService, _variableSelector, _themeManager, new MenuElementsEditor(),
                _transitionsRepository, new TrendCollectionEditor(),
                new ValidateTrendCollectionService(new ValidateVariableService(_variableSelector)),
                new TimeWithUnitConverter(), new CalculatePollingParametersService(),
                new EqualResizeControlService(availableHeight, availableWidth),
                new CalculateHeightForControlWithTextService(), changeAlphaChannelService,
                new ProportionalResizeControlService(), hostProject,
                new ToggleButtonStringGroupEditor(), new DynamicStringGroupEditor(),
                calculatePaddingForControlService,
                loadImageDataService, loadDefaultImageService, imageBindingManager);

            // The paste service is given the out-of-screen specification and the display width and
            // height to place pasted controls. The selection services and path checker let the
            // view model factory build its own image loaders per view model.
            _screenEditorViewModelFactory = new VisualEditorViewModelFactory(viewModelFactory, new PasteControlOnScreenService(controlOutOfScreenSpecification,
                _messageBoxService, messenger, new PastedControlsFactory(), new VisualControlLayoutService(),
                new CalculateControlMinimumSizeService(new CalculateHeightForControlWithTextService(), calculatePaddingForControlService),
                    new PastedControlResourcesService(_imageRepository), availableWidth, availableHeight),
                graphicControlsClipboardSerializer, legacyClipboardCompatibilitySerializer,
                _imageRepository, bitmapFactory, screenEditorImageSelectionService, loadingScreenImageSelectionService, checkImageFilePathService);

            IVisualizationFormatter visualFormatter = formatterFactory.CreateVisualizationFormatter();
            // The resources formatter gets the same image resource provider that Initialize later
            // points at a visualization root.
            IVisualizationResourcesFormatter visualResourcesFormatter = formatterFactory.CreateVisualizationResourcesFormatter(_imageResourceProvider);

            // One serializer instance is shared by the size calculation, the resources memory
            // calculation and both build services.
            VisualizationGraphSerializer graphSerializer = new VisualizationGraphSerializer();

            _calculateDisplayResourcesService = new CalculateDisplayResourcesService(visualFormatter,
                graphSerializer, new CalculateVisualizationSizeService(_visualizationLibraryHandle));

            _calculateVisualizationResourcesMemoryService = new CalculateVisualizationResourcesMemoryProxy(new CalculateVisualizationResourcesMemoryService(visualResourcesFormatter,
                graphSerializer));

            // A single save service is shared by the inner and outer build services.
            SaveVisualizationDataService saveVisualizationDataService = new SaveVisualizationDataService();

            // Inner build for the visualization file, addressed by the descriptor's
            // VisualizationFileModBusAddress and written under DevicePackageLocation.
            BuildVisualizationService buildVisualizationService = new BuildVisualizationService(new DeviceVisualizationFileSettings(displayDescriptor.VisualizationFileModBusAddress), visualFormatter,
                graphSerializer, displayDescriptor.DevicePackageLocation, saveVisualizationDataService, visualizationContainerFileService, descriptionItemSerializer);

            // The outer build wraps the inner one and adds the resources file, using both the
            // resources Modbus address and the resources file address, plus a pointer update that
            // uses the resources library handle.
            _buildVisualizationService =
                new BuildVisualizationWithResourcesService(new DeviceVisualizationResourcesFileSettings(displayDescriptor.VisualizationResourcesFileModBusAddress, displayDescriptor.VisualizationResourcesFileAddress), visualResourcesFormatter,
                    _imageResourceProvider, new UpdateVisuResourcesPointersService(_visualizationResourcesLibraryHandle), buildVisualizationService,
                    graphSerializer, displayDescriptor.DevicePackageLocation, saveVisualizationDataService);
       
            
        }

        /// <summary>
        /// screenElements defaults to null and is passed through unchanged.
        /// </summary>
        public IUserGraphicScreen CreateUserScreenEditorModel(string title, IVisualizationRoot visualizationRoot, IEnumerable<IControl> screenElements = null)
        {
          return _screenEditorModelFactory.CreateUserScreenModel(title, visualizationRoot,screenElements);
        }

        public IGraphicScreen CreateSystemScreenEditorModel(string title, IVisualizationRoot visualizationRoot)
        {
            return _screenEditorModelFactory.CreateSystemScreenModel(title, visualizationRoot);
        }



        /// <summary>
        /// Combines the per-call arguments with the project, theme manager, variable selector,
        /// transitions repository and dialog service held by the facade.
        /// </summary>
        public IVisualEditorViewModel CreateScreenEditorViewModel(IGraphicScreen model,
            IDropAdapter dropAdapter, IHost host, IPersistencyModelSerializer serializer, IClipboardTool clipboardTool,
            IHostVariableManager hostVariableManager, IVisualizationRoot visualizationRoot)
        {
            return _screenEditorViewModelFactory.CreateViewModel(model, dropAdapter, host,
                _hostProject, serializer, clipboardTool, _themeManager, _variableSelector, _transitionsRepository,
                hostVariableManager, _messageBoxService, visualizationRoot);
        }

       

        /// <summary>
        /// ROM and RAM come from the display resources calculation for this root. The resources
        /// figure comes from the proxy, which is not given the root. The memory type is always
        /// reported as External.
        /// </summary>
        public CalculateDeviceMemoryUsageResult CalculateDeviceMemoryUsage(IVisualizationRoot visualizationRoot)
        {
            
            MemoryUsageData displayResourcessUsage = _calculateDisplayResourcesService.CalculateMemoryUsage(visualizationRoot);

            int visualizationResourcesMemoryUsage = _calculateVisualizationResourcesMemoryService.CalculateRomUsage();

            return new CalculateDeviceMemoryUsageResult(displayResourcessUsage.RomUsage, displayResourcessUsage.RamUsage, MemoryType.External, visualizationResourcesMemoryUsage);
        }
        public void BuildVisualization(ICompilationResourcesManager compilationResourcesManager, IVisualizationRoot visualizationRoot)
        {
            _buildVisualizationService.Build(compilationResourcesManager, visualizationRoot);
        }

        /// <summary>
        /// The provider gets the new root before the new handler is built. The previous handler's
        /// subscriptions are cleared first, so calling Initialize again leaves only the new handler
        /// in place.
        /// </summary>
        public void Initialize(IVisualizationRoot visualizationRoot)
        {
            _imageResourceProvider.SetVisualizationRoot(visualizationRoot);
            _imageChangesEventHandler?.ClearSubscriptions();
            _imageChangesEventHandler = new ImageChangesEventHandler(_hostProject, _imageResourceProvider,
                _calculateVisualizationResourcesMemoryService, visualizationRoot, _messenger);
        }

        /// <summary>
        /// Frees whatever handles the wrappers currently hold; the wrappers are not updated
        /// afterwards.
        /// </summary>
        public void DisposeResources()
        {
            BinaryVisualizationFormat.Native.FreeLib(_visualizationLibraryHandle.GetHandle());
            BinaryVisualizationFormat.Native.FreeLib(_visualizationResourcesLibraryHandle.GetHandle());
        }

        /// <summary>
        /// Both libraries load from the same path and their handles are stored in the existing
        /// wrappers; handles held before the call are not freed here.
        /// </summary>
        public void ReloadResourcesFrom(string path)
        {
            _visualizationLibraryHandle.UpdateHandle(BinaryVisualizationFormat.Native.LoadVisualizationLib(path));
            _visualizationResourcesLibraryHandle.UpdateHandle(BinaryVisualizationFormat.Native.LoadVisuResourcesLib(path));
        }

        /// <summary>
        /// Dispose only delegates to DisposeResources.
        /// </summary>
        public void Dispose()
        {
            DisposeResources();
        }
    }
}
