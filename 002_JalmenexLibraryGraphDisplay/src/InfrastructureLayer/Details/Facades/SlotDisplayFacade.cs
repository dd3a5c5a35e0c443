/*
 * Implements IDisplayFacade by building its factories and services once in the constructor and
 * then delegating each call to them. Editor models come from a slot-based model factory sized from
 * the display descriptor. View models come from a slot view-model factory that combines caller
 * arguments with dependencies stored here. Memory calculation and visualization build share one
 * serializer and one formatter. A wrapped native library handle links the rest: the size
 * calculation service receives the wrapper, ReloadResourcesFrom replaces its handle, and
 * DisposeResources or Dispose frees it.
 */
using Jalmenex.BinaryVisualizationFormat;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Details;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Compilation;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.GraphicInterfaces;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Facades;

internal class SlotDisplayFacade : IDisplayFacade
{
    /// <summary>
    /// These injected services are kept only to be handed on to the view-model factory for every
    /// editor view model created.
    /// </summary>
    private readonly IHostProject _hostProject;
    private readonly IReadOnlyThemeManager _themeManager;
    private readonly ITransitionsRepository _transitionsRepository;
    private readonly IDialogMessageService _messageBoxService;
    private readonly IVariableSelector _variableSelector;
    private readonly ScreenEditorModelFactory _screenEditorModelFactory;
    private readonly IEditorViewModelFactory _screenEditorViewModelFactory;
    private readonly ILibraryHandleWrapper _visualizationLibraryHandle;

    private readonly ICalculateDisplayResourcesService _calculateDisplayResourcesService;
    private readonly BaseBuildVisualizationService _buildVisualizationService;

    public SlotDisplayFacade(
        SlotsConfiguration slotsConfiguration,
        IHostProject hostProject,
        IVariableSelector variableSelector,
        IReadOnlyThemeManager themeManager,
        IVariablesReferencesManager variablesReferencesManager,
        IDisplayDescriptor displayDescriptor,
        IEnumerable<VisualElementFactory> visualElementFactories,
        ITransitionsRepository transitionsRepository,
        IDialogMessageService messageBoxService,
        ILibraryHandleWrapper visualizationLibraryHandle,
        IFormatterFactory formatterFactory,
        IVisualizationContainerFileService visualizationContainerFileService,
        IDescriptionItemSerializer descriptionItemSerializer)
    {
        _hostProject = hostProject;
        _themeManager = themeManager;
        _variableSelector = variableSelector;
        _transitionsRepository = transitionsRepository;
        _messageBoxService = messageBoxService;
        
        // Built once, so every screen model gets the same slots, display width and height, element
        // factories and transitions repository.
        _screenEditorModelFactory = new SlotScreenEditorModelFactory(slotsConfiguration.Slots, _hostProject, variablesReferencesManager,
            displayDescriptor.Width, displayDescriptor.Height, visualElementFactories, displayDescriptor, _transitionsRepository);
        // Takes no arguments; everything a view model needs is supplied per call by
        // CreateScreenEditorViewModel.
        _screenEditorViewModelFactory = new SlotEditorViewModelFactory();
        _visualizationLibraryHandle = visualizationLibraryHandle;


        // One serializer and one formatter feed both the resource calculation and the build
        // service, so memory estimates and built output use the same encoding.
        var serializer = new VisualizationGraphSerializer();
        var visualizationFormatter = formatterFactory.CreateVisualizationFormatter();

        // The size service receives the handle wrapper rather than a raw handle, so a later
        // ReloadResourcesFrom replaces the handle inside that same wrapper object.
        _calculateDisplayResourcesService = new CalculateDisplayResourcesService(visualizationFormatter,
            serializer, new CalculateVisualizationSizeService(_visualizationLibraryHandle));
        // Device file settings come from the descriptor's VisualizationFileModBusAddress, and the
        // output location comes from its DevicePackageLocation.
        _buildVisualizationService = new BuildVisualizationService(
            new DeviceVisualizationFileSettings(displayDescriptor.VisualizationFileModBusAddress),
            visualizationFormatter, serializer, displayDescriptor.DevicePackageLocation,
            new SaveVisualizationDataService(), visualizationContainerFileService, descriptionItemSerializer);
    }

    /// <summary>
    /// screenElements may be null and is passed on unchanged; any handling of null happens in the
    /// model factory.
    /// </summary>
    public IUserGraphicScreen CreateUserScreenEditorModel(string title, IVisualizationRoot visualizationRoot, IEnumerable<IControl>? screenElements = null)
    {
        var screenEditorModel = _screenEditorModelFactory.CreateUserScreenModel(title, visualizationRoot, screenElements);

        return screenEditorModel;
    }

    public IGraphicScreen CreateSystemScreenEditorModel(string title, IVisualizationRoot visualizationRoot)
    {
        var screenEditorModel = _screenEditorModelFactory.CreateSystemScreenModel(title, visualizationRoot);

        return screenEditorModel;
    }
    
    public IVisualEditorViewModel CreateScreenEditorViewModel(
        IGraphicScreen model,
        IDropAdapter dropAdapter,
        IHost host,
        IPersistencyModelSerializer serializer,
        IClipboardTool clipboardTool,
        IHostVariableManager hostVariableManager, 
        IVisualizationRoot visualizationRoot)
    {
        // The caller supplies the model, drop adapter, host, serializer, clipboard tool, variable
        // manager and root, and the facade adds its stored project, theme, selector, transitions
        // and message services.
        var screenEditorViewModel = _screenEditorViewModelFactory.CreateViewModel(
            model,
            dropAdapter,
            host,
            _hostProject,
            serializer,
            clipboardTool,
            _themeManager, 
            _variableSelector,
            _transitionsRepository,
            hostVariableManager,
            _messageBoxService,
            visualizationRoot);

        return screenEditorViewModel;
    }

    /// <summary>
    /// Copies ROM and RAM usage from the calculation into the result, always as MemoryType.System
    /// with 0 as the last argument.
    /// </summary>
    public CalculateDeviceMemoryUsageResult CalculateDeviceMemoryUsage(IVisualizationRoot visualizationRoot)
    {
        var res = _calculateDisplayResourcesService.CalculateMemoryUsage(visualizationRoot);

        var resourceInfo = new CalculateDeviceMemoryUsageResult(res.RomUsage, res.RamUsage, MemoryType.System, 0);

        return resourceInfo;
    }

    /// <summary>
    /// Delegates fully to the build service created in the constructor with the shared formatter
    /// and serializer.
    /// </summary>
    public void BuildVisualization(ICompilationResourcesManager compilationResourcesManager, IVisualizationRoot visualizationRoot)
    {
        _buildVisualizationService.Build(compilationResourcesManager, visualizationRoot);
    }

    /// <summary>
    /// Does nothing, because every dependency already exists after construction, so calling it
    /// once, repeatedly or not at all has the same effect.
    /// </summary>
    public void Initialize(IVisualizationRoot visualizationRoot)
    {
    }

    public void DisposeResources()
    {
        // Frees whatever native library the wrapper currently holds; the wrapper itself is left
        // unchanged here.
        BinaryVisualizationFormat.Native.FreeLib(_visualizationLibraryHandle.GetHandle());
    }

    public void ReloadResourcesFrom(string path)
    {
        // Loads the library at path and stores the new handle in the shared wrapper, so later
        // calls here and in the size service read that handle.
        _visualizationLibraryHandle.UpdateHandle(BinaryVisualizationFormat.Native.LoadVisualizationLib(path));
    }

    public void Dispose()
    {
        // Dispose and DisposeResources end in the same FreeLib call on the current handle.
        DisposeResources();
    }
}
