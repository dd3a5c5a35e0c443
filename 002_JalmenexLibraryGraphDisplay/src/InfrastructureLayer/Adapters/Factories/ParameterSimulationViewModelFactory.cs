/*
 * Picks the simulation view model for one parameter by testing the parameter in a fixed order and
 * returning the first match. The height-calculation service given to the constructor is passed on
 * to every view model it builds, except the empty one.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;
using Jalmenex.LibraryGraphDisplay.Simulation;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;

internal sealed class ParameterSimulationViewModelFactory
{
    private readonly CalculateHeightForControlWithTextService _calculateHeightForControlWithTextService;

    public ParameterSimulationViewModelFactory(
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService)
    {
        _calculateHeightForControlWithTextService = calculateHeightForControlWithTextService;
    }

    /// <summary>
    /// The first matching test wins, so an empty variable beats the display format, and List or
    /// Tumbler beats the variable type. For example, a Tumbler parameter whose variable is
    /// machine-dependent still gets the boolean view model, because the format test comes before
    /// the type test.
    /// </summary>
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
            return new DynamicTextParameterSimulationViewModel(parameter, controlModel, simulationService,
                _calculateHeightForControlWithTextService);
        }

        if (parameter.DisplayFormat == ParameterDisplayFormat.Tumbler)
        {
            return new BooleanParameterSimulationViewModel(parameter, controlModel,
                _calculateHeightForControlWithTextService);
        }

        // Every variable type other than MachineDependentType goes to the integer view model, so
        // only MachineDependentType reaches the float one below.
        if (parameter.Variable.Type != GraphicInterfaces.VariableType.MachineDependentType)
        {
            return new IntegerParameterSimulationViewModel(parameter, controlModel, simulationService,
                _calculateHeightForControlWithTextService);
        }

        return new FloatParameterSimulationViewModel(parameter, controlModel, simulationService,
            _calculateHeightForControlWithTextService);
    }
}
