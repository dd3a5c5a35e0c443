/*
 * Chooses the simulation view model for a parameter by testing in a fixed order: an empty
 * variable, then list display, then tumbler display, then a non-float variable type, with the
 * float model as the fallback. The empty model gets only the parameter. All the others get the
 * parameter, the control model and the height service held from construction. The simulation
 * service goes only to the dynamic-text, integer and float models.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;

internal sealed class ParameterSimulationViewModelFactory
{
    private readonly CalculateHeightForControlWithTextService _calculateHeightForControlWithTextService;

    public ParameterSimulationViewModelFactory(
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService)
    {
        _calculateHeightForControlWithTextService = calculateHeightForControlWithTextService;
    }

    public BaseParameterSimulationViewModel CreateParameterViewModel(
        Parameter parameter,
        IPropertyProvider controlModel,
        ISimulationService simulationService)
    {
        if (parameter.Variable.IsEmpty)
        {
            return new EmptyParameterSimulationViewModel(parameter);
        }
        if (parameter.DisplayFormat == ParameterDisplayFormat.List)
        {
            return new DynamicTextParameterSimulationViewModel(
                parameter,
                controlModel,
                simulationService,
                _calculateHeightForControlWithTextService);
        }
        // Tumbler format is checked before the variable type, so a tumbler parameter gets the
        // boolean model whatever type its variable has.
        if (parameter.DisplayFormat == ParameterDisplayFormat.Tumbler)
        {
            return new BooleanParameterSimulationViewModel(parameter, controlModel, _calculateHeightForControlWithTextService);
        }
        // Any non-float type gets the integer model, including a bool that is not shown as a
        // tumbler.
        if (parameter.Variable!.Type != Jalmenex.GraphicInterfaces.VariableType.Float)
        {
            return new IntegerParameterSimulationViewModel(
                parameter,
                controlModel,
                simulationService,
                _calculateHeightForControlWithTextService);
        }
        return new FloatParameterSimulationViewModel(
            parameter,
            controlModel,
            simulationService,
            _calculateHeightForControlWithTextService);
    }
}
