/*
 * Builds the simulation view model for a visual control by choosing a view model class from the
 * control's Name string. The constructor stores shared services: theme, time converter, selection
 * specification, layout calculators, image services and the parameter factory. Each branch passes
 * along only the services its view model takes, plus the simulation service given with each call.
 * Float/integer editors are split once more by reading the control's VariableType property. A name
 * with no matching branch throws NotSupportedException, with the name as the message.
 */
using DomainTemplates;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;

internal class SimulationViewModelFactory : ISimulationViewModelFactory
{
    private readonly IReadOnlyThemeManager _themeManager;
    /// <summary>
    /// Passed only to the toggle-buttons view model.
    /// </summary>
    private readonly SimulationDisplayType _simulationDisplayType;
    /// <summary>
    /// Used only by the real-time graph view model.
    /// </summary>
    private readonly IValueConverter<double> _timeConverter;
    /// <summary>
    /// Passed to the ellipse, polygon, image and button view models.
    /// </summary>
    private readonly ISpecification<VisualControlModel> _canBeSelectedSpecification;
    /// <summary>
    /// Used only by the tumbler view model.
    /// </summary>
    private readonly ChangeAlphaChannelService _changeAlphaChannelService;
    /// <summary>
    /// Passed to the dynamic-text, parameter-list and toggle-buttons view models.
    /// </summary>
    private readonly CalculateHeightForControlWithTextService _calculateHeightForControlWithTextService;
    /// <summary>
    /// Passed to the dynamic-text, time, IP, float/integer editor, menu and button view models.
    /// </summary>
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
    /// <summary>
    /// Used only when building a parameters-list view model.
    /// </summary>
    private readonly ParameterSimulationViewModelFactory _parameterSimulationViewModelFactory;
    /// <summary>
    /// This field and the image-data service below are used only for "ImageModel" controls.
    /// </summary>
    private readonly ImageBindingManager _imageSourceManager;
    private readonly ILoadImageDataService _loadImageDataService;

    public SimulationViewModelFactory(
        IReadOnlyThemeManager themeManager,
        SimulationDisplayType simulationDisplayType,
        IValueConverter<double> timeConverter,
        ISpecification<VisualControlModel> canBeSelectedSpecification,
        ChangeAlphaChannelService changeAlphaChannelService,
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        CalculatePaddingForControlService calculatePaddingForControlService,
        ParameterSimulationViewModelFactory parameterSimulationViewModelFactory,
        ImageBindingManager imageSourceManager,
        ILoadImageDataService loadImageDataService)
    {
        _themeManager = themeManager;
        _simulationDisplayType = simulationDisplayType;
        _timeConverter = timeConverter;
        _canBeSelectedSpecification = canBeSelectedSpecification;
        _changeAlphaChannelService = changeAlphaChannelService;
        _calculateHeightForControlWithTextService = calculateHeightForControlWithTextService;
        _calculatePaddingForControlService = calculatePaddingForControlService;
        _parameterSimulationViewModelFactory = parameterSimulationViewModelFactory;
        _imageSourceManager = imageSourceManager;
        _loadImageDataService = loadImageDataService;
    }

    /// <summary>
    /// The simulation service is not stored; each view model receives the instance passed to this
    /// call.
    /// </summary>
    public ControlSimulationViewModel CreateViewModel(VisualControlModel control, ISimulationService simulationService)
    {
        // Matching is an exact, case-sensitive string comparison. A Name such as "labelModel"
        // falls through to the default arm and throws.
        return control.Name switch
        {
            "LabelModel" => new LabelSimulationViewModel(control, _themeManager, simulationService),
            "DynamicTextModel" => new DynamicTextSimulationViewModel(control, _themeManager, simulationService, _calculateHeightForControlWithTextService, _calculatePaddingForControlService),
            "TimeModel" => new DateTimeEditorSimulationViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
            "IpModel" => new IpEditorSimulationViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
            "IndicationModel" => new IndicationSimulationViewModel(control, _themeManager, simulationService),
            "BarModel" => new BarSimulationViewModel(control, _themeManager, simulationService),
            "FloatIntegerEditorModel" => CreateVariableEditorViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
            "LineModel" => new LineSimulationViewModel(control, _themeManager, simulationService),
            "EllipseModel" => new EllipseSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification),
            "SpeedometerModel" => new SpeedometerSimulationViewModel(control, _themeManager, simulationService),
            "PolygonModel" => new PolygonSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification),
            "ImageModel" => new ImageSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification, _imageSourceManager, _loadImageDataService),
            "MenuModel" => new MenuSimulationViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
            "ParametersListModel" => new ParameterListSimulationViewModel(control, _themeManager, simulationService, _calculateHeightForControlWithTextService, _parameterSimulationViewModelFactory),
            "RealTimeGraphModel" => new RealTimeGraphSimulationViewModel(control, _themeManager, simulationService, _timeConverter),
            "ButtonModel" => new ButtonSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification, _calculatePaddingForControlService),
            "TumblerModel" => new TumblerSimulationViewModel(control, _themeManager, simulationService, _changeAlphaChannelService),
            "ToggleButtonsModel" => new ToggleButtonsSimulationViewModel(control, _themeManager, simulationService, _calculateHeightForControlWithTextService, _simulationDisplayType),
            _ => throw new NotSupportedException(control.Name),
        };
    }

    private static ControlSimulationViewModel CreateVariableEditorViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService,
        CalculatePaddingForControlService calculatePaddingForControlService)
    {
        // A missing property yields null here, and that case is handled below rather than treated
        // as an error.
        var property = control.TryGetProperty("VariableType");

        // The integer editor is chosen only when the property exists and its value is
        // VariableType.IntegerDigit. If the property is absent, or holds any other VariableType,
        // the float editor is created.
        return property == null || (VariableType)property.Value != VariableType.IntegerDigit
            ? new FloatEditorSimulationViewModel(control, themeManager, simulationService, calculatePaddingForControlService)
            : new IntegerEditorSimulationViewModel(control, themeManager, simulationService, calculatePaddingForControlService);
    }
}
