/*
 * Integer parameter view model that accepts the full unsigned 32-bit range and converts incoming
 * values with Convert.ToUInt32.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class IntegerParameterSimulationViewModel : NumericParameterSimulationViewModel<uint>
{
    public IntegerParameterSimulationViewModel(
        Parameter parameter,
        IPropertyProvider controlModel,
        ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateMinHeightService)
        : base(parameter, controlModel, simulationService, calculateMinHeightService)
    {
        // These bounds span every uint, so IsValid accepts any converted value.
        Minimum = 0;
        Maximum = uint.MaxValue;
    }

    protected override bool IsValid(uint value) =>
        value <= Maximum && value >= Minimum;

    /// <summary>
    /// Negative or oversized values make Convert.ToUInt32 throw before validation.
    /// </summary>
    protected override uint ConvertVariableToValue(object value) =>
        Convert.ToUInt32(value);
}
