/*
 * Chooses and builds the simulation view model for a visual control from the control's Name
 * string. Each kind of view model gets only the services it needs from those injected at
 * construction. For the float/integer editor name, the choice takes a second step that reads the
 * control's VariableType property. The theme manager and the simulation service passed on each
 * call go to every view model. The other services are held once and shared by all view models this
 * factory creates.
 */
using System;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    /// <summary>
    /// The only state is the injected services, so one instance can build view models for many
    /// controls and simulation services.
    /// </summary>
    internal class SimulationViewModelFactory : ISimulationViewModelFactory
    {
        /// <summary>
        /// Passed to every view model created here.
        /// </summary>
        private readonly IReadOnlyThemeManager _themeManager;
        /// <summary>
        /// Used only by the toggle-buttons view model.
        /// </summary>
        private readonly SimulationDisplayType _simulationDisplayType;
        /// <summary>
        /// Used only by the real-time graph view model.
        /// </summary>
        private readonly IValueConverter<double> _timeConverter;
        /// <summary>
        /// Given to the ellipse, polygon, image and button view models.
        /// </summary>
        private readonly ISpecification<VisualControlModel> _canBeSelectedSpecification;
        /// <summary>
        /// Used only by the tumbler view model.
        /// </summary>
        private readonly ChangeAlphaChannelService _changeAlphaChannelService;
        /// <summary>
        /// Given to the dynamic text, parameter list and toggle-buttons view models.
        /// </summary>
        private readonly CalculateHeightForControlWithTextService _calculateHeightForControlWithTextService;
        /// <summary>
        /// Given to the dynamic text, time, IP, float/integer editor, menu and button view models.
        /// </summary>
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
        /// <summary>
        /// Used only by the parameter list view model.
        /// </summary>
        private readonly ParameterSimulationViewModelFactory _parameterSimulationViewModelFactory;
        /// <summary>
        /// This field and the image data loader are used only by the image view model.
        /// </summary>
        private readonly ImageBindingManager _imageSourceManager;
        private readonly ILoadImageDataService _loadImageDataService;

        /// <summary>
        /// Stores each argument as given, with no null checks.
        /// </summary>
        public SimulationViewModelFactory(IReadOnlyThemeManager themeManager,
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
        /// Matching is exact and case-sensitive on control.Name; the runtime type of the model is
        /// not consulted. For example, a control whose Name is "BarModel" gets a
        /// BarSimulationViewModel. An unknown name throws NotSupportedException with the name
        /// itself as the message. A new control kind needs its own case here before it can be
        /// simulated.
        /// </summary>
        public ControlSimulationViewModel CreateViewModel(VisualControlModel control, ISimulationService simulationService)
        {
            return control.Name switch
            {
                "LabelModel" => new LabelSimulationViewModel(control, _themeManager, simulationService),
                "DynamicTextModel" => new DynamicTextSimulationViewModel(control, _themeManager, simulationService,
                    _calculateHeightForControlWithTextService, _calculatePaddingForControlService),
                "TimeModel" => new DateTimeEditorSimulationViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
                "IpModel" => new IpEditorSimulationViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
                "IndicationModel" => new IndicationSimulationViewModel(control, _themeManager, simulationService),
                "BarModel" => new BarSimulationViewModel(control, _themeManager, simulationService),
                "FloatIntegerEditorModel" =>
                    CreateVariableEditorViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
                "LineModel" => new LineSimulationViewModel(control, _themeManager, simulationService),
                "EllipseModel" => new EllipseSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification),
                "SpeedometerModel" => new SpeedometerSimulationViewModel(control, _themeManager, simulationService),
                "PolygonModel" => new PolygonSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification),
                "ImageModel" => new ImageSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification, _imageSourceManager, _loadImageDataService),
                "MenuModel" => new MenuSimulationViewModel(control, _themeManager, simulationService, _calculatePaddingForControlService),
                "ParametersListModel" => new ParameterListSimulationViewModel(control, _themeManager, simulationService,
                    _calculateHeightForControlWithTextService, _parameterSimulationViewModelFactory),
                "RealTimeGraphModel" => new RealTimeGraphSimulationViewModel(control, _themeManager, simulationService, _timeConverter),
                "ButtonModel" => new ButtonSimulationViewModel(control, _themeManager, simulationService, _canBeSelectedSpecification, _calculatePaddingForControlService),
                "TumblerModel" => new TumblerSimulationViewModel(control, _themeManager, simulationService, _changeAlphaChannelService),
                "ToggleButtonsModel" => new ToggleButtonsSimulationViewModel(control, _themeManager, simulationService, _calculateHeightForControlWithTextService, _simulationDisplayType),
                _ => throw new NotSupportedException(control.Name)
            };
        }

        /// <summary>
        /// Picks the integer editor only when the control has a VariableType property whose value
        /// is VariableType.Integer. A missing property, or any other enum value, gives the float
        /// editor.
        /// </summary>
        private static ControlSimulationViewModel CreateVariableEditorViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService,
            CalculatePaddingForControlService calculatePaddingForControlService)
        {
            var variableType = control.TryGetProperty("VariableType");
            // Float is the fallback, so a control without that property still gets an editor
            // instead of an exception.
            return variableType == null || (VariableType)variableType.Value != VariableType.Integer
                ? new FloatEditorSimulationViewModel(control, themeManager, simulationService, calculatePaddingForControlService)
                : new IntegerEditorSimulationViewModel(control, themeManager, simulationService, calculatePaddingForControlService);
        }
    }
}
