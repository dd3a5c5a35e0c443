/*
 * Builds the view model for each visual control in a screen editor by switching on the model's
 * type string and giving each concrete view model the services it needs. The constructor stores
 * the injected services and builds several of its own, including two pairs of min/max value
 * services that differ only in which validator handles Float variables. For some types,
 * CreateViewModel first calls a private presenter builder, and those builders reuse the same field
 * instances. Services held in fields are shared by every view model this factory creates, while
 * formatters, polygon helpers and a few presenters are created fresh on each call.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Control;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.Controls.Bar;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using ChangePropertiesServices = Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;

/// <summary>
/// Every service handed out comes from the fields below, so two view models created by the same
/// factory share those instances and any state they hold.
/// </summary>
public class ViewModelFactory : IViewModelFactory
{
    #region Fields

    /// <summary>
    /// Shared by the dynamic text, float/integer editor, indication, bar and speedometer branches;
    /// it is built with the dialog message service in the constructor.
    /// </summary>
    private readonly ChangePropertiesServices.ChangeVariableTypeService ChangeVariableTypeService;
    private readonly ChangeAlphaChannelService _changeAlphaChannelService;
    /// <summary>
    /// The two min value services exist because the float/integer editor and the progress bar
    /// validate Float limits with different validators; Integer32 uses the same validator type in
    /// both.
    /// </summary>
    private readonly ChangePropertiesServices.ChangeMinValueService ChangeMinValueServiceForFloatIntEditor;
    private readonly ChangePropertiesServices.ChangeMinValueService ChangeMinValueServiceForProgressBar;
    /// <summary>
    /// Paired with the min service above in CreateIntFloatEditorPresenter; the progress bar pair
    /// goes to BarViewModel instead.
    /// </summary>
    private readonly ChangePropertiesServices.ChangeMaxValueService ChangeMaxValueServiceForFloatIntEditor;
    private readonly ChangePropertiesServices.ChangeMaxValueService ChangeMaxValueServiceForProgressBar;
    private readonly CalculatePollingParametersService _calculatePollingParametersService;
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
    private readonly CalculateHeightForControlWithTextService _calculateHeightForControlWithTextService;
    private readonly ResizeColumnWidthService _resizeColumnWidthService;
    /// <summary>
    /// Built from the text height service, so parameter rows measure text the same way as the other
    /// controls.
    /// </summary>
    private readonly ParameterViewModelFactory _parameterViewModelFactory;
    private readonly ILoadImageFromFileService _loadImageFromFileService;
    private readonly ILoadImageDataService _loadImageDataService;
    private readonly ILoadDefaultImageService _loadDefaultImageService;
    /// <summary>
    /// Passed to both the image and the loading image view models, which share this single binding
    /// manager.
    /// </summary>
    private readonly ImageBindingManager _imageSourceManager;
    private readonly IMessenger _messenger;
    private readonly IHostProject _hostProject;
    private readonly IVariableSelector _variableSelector;
    private readonly IReadOnlyThemeManager _themeManager;
    private readonly IRemoveImageService _removeImageService;
    private readonly IDialogMessageService _dialogMessageService;
    /// <summary>
    /// Both string group editors have the same interface type, so only their position in the
    /// constructor tells them apart; this one goes to DynamicTextViewModel.
    /// </summary>
    private readonly IStringGroupEditor _dynamicStringGroupEditor;
    private readonly ITrendCollectionEditor _trendCollectionEditor;
    private readonly ITransitionsRepository _transitionsRepository;
    private readonly IValueConverter<double> _timeWithUnitConverter;
    /// <summary>
    /// Goes only to ToggleButtonsViewModel.
    /// </summary>
    private readonly IStringGroupEditor _toggleButtonStringGroupEditor;
    private readonly IEqualResizeControlService _equalResizeControlService;
    private readonly IMenuElementsCollectionEditor _menuElementsCollectionEditor;
    private readonly ICalculateControlCenterService _calculateControlCenterService;
    private readonly IProportionalResizeControlService _proportionalResizeControlService;
    /// <summary>
    /// Injected, while the parameter collection validator below is built inside the constructor.
    /// </summary>
    private readonly IValidatePropertyService<TrendCollection> _validateTrendCollectionService;
    private readonly IValidatePropertyService<ParameterCollection> _validateParameterCollectionService;
    private readonly IParametersListEditor _parametersListEditor;
    /// <summary>
    /// These four services are created inline rather than injected, and each lives as long as the
    /// factory.
    /// </summary>
    private readonly SectorHelperService SectorHelperService = new();
    private readonly RoundFloatValueService RoundFloatValueService = new();
    private readonly ChangePropertiesServices.ChangeNamePropertyService ChangeNamePropertyService = new();
    private readonly ChangePropertiesServices.ChangeCharactersCountService ChangeCharactersCountService = new();

    #endregion

    #region Ctors

    /// <summary>
    /// The two IStringGroupEditor parameters take the toggle button editor first and the dynamic
    /// text editor second; swapping them at the call site still compiles but gives each control the
    /// other's editor.
    /// </summary>
    internal ViewModelFactory(IMessenger messenger, ILoadImageFromFileService loadImageFromFileService,
        IDialogMessageService dialogMessageService, ICalculateControlCenterService calculateControlCenterService,
        IRemoveImageService removeImageService, IVariableSelector variableSelector, IReadOnlyThemeManager themeManager,
        IMenuElementsCollectionEditor menuElementsCollectionEditor, ITransitionsRepository transitionsRepository,
        ITrendCollectionEditor trendCollectionEditor, IValidatePropertyService<TrendCollection> validateTrendCollectionService,
        IValueConverter<double> timeWithUnitConverter, CalculatePollingParametersService calculatePollingParametersService,
        IEqualResizeControlService equalResizeControlService, CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        ChangeAlphaChannelService changeAlphaChannelService, IProportionalResizeControlService proportionalResizeControlService,
        IHostProject hostProject, IStringGroupEditor toggleButtonStringGroupEditor, IStringGroupEditor dynamicStringGroupEditor,
        CalculatePaddingForControlService calculatePaddingForControlService, ILoadImageDataService loadImageDataService,
        ILoadDefaultImageService loadDefaultImageService, ImageBindingManager imageSourceManager)
    {
        _messenger = messenger;
        _dialogMessageService = dialogMessageService;
        _calculateControlCenterService = calculateControlCenterService;
        _removeImageService = removeImageService;
        _variableSelector = variableSelector;
        _themeManager = themeManager;
        _menuElementsCollectionEditor = menuElementsCollectionEditor;
        _transitionsRepository = transitionsRepository;
        _trendCollectionEditor = trendCollectionEditor;
        _validateTrendCollectionService = validateTrendCollectionService;
        // Builds a variable validator from the same selector the controls use, so parameter checks
        // see the same set of variables.
        _validateParameterCollectionService = new ValidateParameterCollectionService(new ValidateVariableService(variableSelector));
        _timeWithUnitConverter = timeWithUnitConverter;
        _calculatePollingParametersService = calculatePollingParametersService;
        _equalResizeControlService = equalResizeControlService;
        _calculateHeightForControlWithTextService = calculateHeightForControlWithTextService;
        _changeAlphaChannelService = changeAlphaChannelService;
        _proportionalResizeControlService = proportionalResizeControlService;
        _hostProject = hostProject;
        _toggleButtonStringGroupEditor = toggleButtonStringGroupEditor;
        _dynamicStringGroupEditor = dynamicStringGroupEditor;
        _calculatePaddingForControlService = calculatePaddingForControlService;
        _loadImageDataService = loadImageDataService;
        _loadDefaultImageService = loadDefaultImageService;
        _imageSourceManager = imageSourceManager;
        _loadImageFromFileService = loadImageFromFileService;
        // Depends on _variableSelector and _dialogMessageService, so it must stay after those
        // assignments; moved above them, it would receive null.
        _parametersListEditor = new ParameterCollectionEditor(_variableSelector, _dialogMessageService);
        _resizeColumnWidthService = new ResizeColumnWidthService();
        // Reads _calculateHeightForControlWithTextService, which is assigned earlier in this
        // constructor, so the same ordering rule applies.
        _parameterViewModelFactory = new ParameterViewModelFactory(_calculateHeightForControlWithTextService);

        ChangeVariableTypeService = new ChangePropertiesServices.ChangeVariableTypeService(_dialogMessageService);
        // The map only has keys for Integer32 and Float, so these are the only variable types that
        // have a min validator here; every validator is constructed with null.
        ChangeMinValueServiceForFloatIntEditor = new ChangePropertiesServices.ChangeMinValueService(new()
        {
            { VariableType.Integer32, new ItegerMinValueValidator(null) },
            { VariableType.Float, new FloatMinValueValidator(null) }
        });
        // Same key set as the min map: FloatMaxValueValidator for Float, ItegerMaxValueValidator
        // for Integer32.
        ChangeMaxValueServiceForFloatIntEditor = new ChangePropertiesServices.ChangeMaxValueService(new()
        {
            { VariableType.Integer32, new ItegerMaxValueValidator(null) },
            { VariableType.Float, new FloatMaxValueValidator(null) }
        });
        // Unlike the editor map, Float uses VariableBasedMinValueValidator, so a progress bar
        // checks Float limits differently from a float/integer editor.
        ChangeMinValueServiceForProgressBar = new ChangePropertiesServices.ChangeMinValueService(new()
        {
            { VariableType.Integer32, new ItegerMinValueValidator(null) },
            { VariableType.Float, new VariableBasedMinValueValidator(null) }
        });
        // Mirrors the progress bar min map, with VariableBasedMaxValueValidator for Float.
        ChangeMaxValueServiceForProgressBar = new ChangePropertiesServices.ChangeMaxValueService(new()
        {
            { VariableType.Integer32, new ItegerMaxValueValidator(null) },
            { VariableType.Float, new VariableBasedMaxValueValidator(null) }
        });
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns a new view model on each call. editorModel is read only for polygons, and
    /// visualizationRoot only for buttons, menus and real-time graphs. Matching is an exact,
    /// case-sensitive string comparison, so a misspelled or null type falls through to the plain
    /// base view model.
    /// </summary>
    public VisualControlViewModel CreateViewModel(VisualControlModel model, BaseScreenEditorModel editorModel,
        IVisualizationRoot visualizationRoot)
    {
        VisualControlViewModel viewModel;

        // To support a new control type, add a case here; otherwise it quietly gets the default
        // view model, which has no editing services.
        switch (model.Type)
        {
            case "LabelModel":
                viewModel = new LabelViewModel(model, _themeManager, _changeAlphaChannelService,
                    _calculateHeightForControlWithTextService);
                break;

            case "DynamicTextModel":
                viewModel = new DynamicTextViewModel(model, _themeManager, _changeAlphaChannelService,
                    ChangeVariableTypeService, _dialogMessageService, _calculateHeightForControlWithTextService,
                    _dynamicStringGroupEditor, _calculatePaddingForControlService);
                break;

            case "FloatIntegerEditorModel":
                // The presenter is built first so it carries the editor-specific min/max services;
                // FloatStringFormatter is new for each control.
                viewModel = new FloatIntVariableEditorViewModel(model,
                    CreateIntFloatEditorPresenter(model), _themeManager,
                    _variableSelector, _changeAlphaChannelService, new FloatStringFormatter(), ChangeVariableTypeService,
                    _calculateHeightForControlWithTextService, _calculatePaddingForControlService);
                break;

            // The time and IP cases build the same view model class and differ only in the string
            // formatter they pass.
            case "TimeModel":
                viewModel = new VariableEditorViewModel(model, _themeManager,
                    _variableSelector, _changeAlphaChannelService, _calculateHeightForControlWithTextService,
                    _calculatePaddingForControlService, new TimeStringFormatter());
                break;

            case "IpModel":
                viewModel = new VariableEditorViewModel(model, _themeManager,
                    _variableSelector, _changeAlphaChannelService, _calculateHeightForControlWithTextService,
                    _calculatePaddingForControlService, new IpStringFormatter());
                break;

            case "IndicationModel":
                viewModel = new IndicationViewModel(model, _themeManager, _variableSelector,
                    _changeAlphaChannelService, _calculateHeightForControlWithTextService, _calculatePaddingForControlService, ChangeVariableTypeService);
                break;

            case "BarModel":
                // Receives the progress bar min/max pair, not the editor pair, plus a new
                // percentage formatter.
                viewModel = new BarViewModel(model, _themeManager, _variableSelector, _changeAlphaChannelService,
                    new PercentageStringFormatter(), ChangeVariableTypeService, ChangeMinValueServiceForProgressBar,
                    ChangeMaxValueServiceForProgressBar, _calculateHeightForControlWithTextService, _calculatePaddingForControlService);
                break;

            case "LineModel":
                // The line presenter takes only the model and no shared services.
                viewModel = new LineViewModel(model, new LineEditorPresenter(model), _themeManager);
                break;

            case "PolygonModel":
                // A new polygon figure generator and point rotator are created for each polygon,
                // so no geometry state is shared between polygons.
                viewModel = new PolygonViewModel(model, _themeManager,
                    CreatePolygonEditorPresenter(model, editorModel, _variableSelector,
                        new GeneratePolygonFigureService(), new RotatePolygonPointsService()), _changeAlphaChannelService);
                break;

            case "ButtonModel":
                // Button presenter creation happens in CreateButtonEditorPresenter, which passes
                // visualizationRoot through.
                viewModel = new ButtonViewModel(model, _themeManager, CreateButtonEditorPresenter(model, visualizationRoot));
                break;

            case "TumblerModel":
                viewModel = new TumblerViewModel(model, _themeManager, _variableSelector,
                    _changeAlphaChannelService, _proportionalResizeControlService);
                break;

            case "EllipseModel":
                // The ellipse and the speedometer both use SectorHelperService, the same inline
                // instance.
                viewModel = new EllipseViewModel(model, CreateEllipseEditorPresenter(model),
                    _themeManager, _variableSelector, _changeAlphaChannelService, SectorHelperService);
                break;

            case "ImageModel":
                // The image and loading image branches pass identical argument lists and differ
                // only in the view model class.
                viewModel = new ImageControlViewModel(model, _themeManager, _removeImageService,
                _imageSourceManager, _loadImageDataService, _dialogMessageService, _loadImageFromFileService, _loadDefaultImageService,
                _calculateControlCenterService);
                break;

            case "MenuModel":
                // GetValidMenuElementsCollectionService is built per menu from the current
                // visualizationRoot and selector, so it reflects the root passed to this call.
                viewModel = new MenuViewModel(model, _themeManager, _changeAlphaChannelService,
                    _menuElementsCollectionEditor, _variableSelector, visualizationRoot, _transitionsRepository,
                    _dialogMessageService, new GetValidMenuElementsCollectionService(visualizationRoot, _variableSelector),
                    _calculateHeightForControlWithTextService, _messenger, _calculatePaddingForControlService);
                break;

            case "ParametersListModel":
                // The parameters list uses the editor, validator and row factory built inside the
                // constructor, not injected ones.
                viewModel = new ParametersListViewModel(model, _themeManager, _changeAlphaChannelService,
                    _parametersListEditor, _calculateHeightForControlWithTextService, _resizeColumnWidthService,
                    _parameterViewModelFactory, _validateParameterCollectionService);
                break;

            case "RealTimeGraphModel":
                // Besides the injected trend validator, it gets the time unit converter and the
                // polling parameter calculator.
                viewModel = new RealTimeGraphViewModel(model, _themeManager, _changeAlphaChannelService,
                    _variableSelector, _trendCollectionEditor, visualizationRoot, _dialogMessageService, _validateTrendCollectionService,
                    _timeWithUnitConverter, _calculatePollingParametersService);
                break;

            case "ToggleButtonsModel":
                viewModel = new ToggleButtonsViewModel(model, _themeManager, _changeAlphaChannelService,
                    _calculateHeightForControlWithTextService, _dialogMessageService, _toggleButtonStringGroupEditor);
                break;

            case "LoadingImageModel":
                viewModel = new LoadingImageControlViewModel(model, _themeManager, _removeImageService,
                _imageSourceManager, _loadImageDataService, _dialogMessageService, _loadImageFromFileService, _loadDefaultImageService,
                _calculateControlCenterService);
                break;

            case "SpeedometerModel":
                viewModel = new SpeedometerViewModel(model, ChangeVariableTypeService,
                    CreateSpeedometerEditorPresenter(model), _themeManager,
                    _variableSelector, _changeAlphaChannelService, SectorHelperService);
                break;
            // Any type string without a case, including null, gets the base view model with only
            // the theme manager.
            default:
                viewModel = new VisualControlViewModel(model, _themeManager);
                break;
        }
        return viewModel;
    }

    /// <summary>
    /// Wires the float/integer editor min/max services together with the shared character count,
    /// name and rounding services.
    /// </summary>
    private FloatIntVariableEditorPresenter CreateIntFloatEditorPresenter(VisualControlModel model) =>
    new(model, ChangeMinValueServiceForFloatIntEditor, ChangeMaxValueServiceForFloatIntEditor,
        ChangeCharactersCountService, ChangeNamePropertyService, RoundFloatValueService);

    /// <summary>
    /// Static, so everything comes in through parameters; the last argument is the editor's size as
    /// a point, so an editor 800 wide and 600 high gives Point(800, 600). A null editorModel throws
    /// at this point.
    /// </summary>
    private static PolygonEditorPresenter CreatePolygonEditorPresenter(VisualControlModel model, BaseScreenEditorModel editorModel, IVariableSelector variableSelector,
        GeneratePolygonFigureService generatePolygonFigureService, RotatePolygonPointsService rotatePolygonPointsService) =>
    new(model, variableSelector, generatePolygonFigureService, rotatePolygonPointsService, new Point(editorModel.Width, editorModel.Height));

    /// <summary>
    /// Ellipse and speedometer presenters share the same equal resize service instance.
    /// </summary>
    private EllipseEditorPresenter CreateEllipseEditorPresenter(VisualControlModel model) => new(model, _equalResizeControlService);

    private SpeedometerEditorPresenter CreateSpeedometerEditorPresenter(VisualControlModel model) => new(model, _equalResizeControlService);

    /// <summary>
    /// The button presenter gets the messenger, host project, transitions repository and the
    /// per-call visualizationRoot, along with the shared sizing services.
    /// </summary>
    private ButtonEditorPresenter CreateButtonEditorPresenter(VisualControlModel model, IVisualizationRoot visualizationRoot) =>
    new(model, _equalResizeControlService, _messenger, _calculateHeightForControlWithTextService, _hostProject,
    _variableSelector, _transitionsRepository, visualizationRoot, _calculatePaddingForControlService);

    #endregion
}
