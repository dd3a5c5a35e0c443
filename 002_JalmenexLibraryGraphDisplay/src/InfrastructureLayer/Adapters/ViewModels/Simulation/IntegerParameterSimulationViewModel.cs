/*
 * Lets an Integer parameter be edited during simulation over the full unsigned 32-bit range.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

using DomainLayer;
using DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Simulation;

/// <summary>
/// Представление для управления параметром типа Integer на симуляции.
/// </summary>
internal sealed class IntegerParameterSimulationViewModel : NumericParameterSimulationViewModel<uint>
{
    public IntegerParameterSimulationViewModel(
        Parameter parameter,
        IPropertyProvider controlModel,
        ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateMinHeightService)
        : base(parameter, controlModel, simulationService, calculateMinHeightService)
    {
        // With these bounds IsValid accepts every uint. Range problems can therefore only arise in
        // conversion, where negative or oversized inputs make Convert.ToUInt32 throw
        // OverflowException.
        Minimum = 0;
        Maximum = uint.MaxValue;
    }

    /// <summary>
    /// Проверяет, является ли значение в указанном диапазоне.
    /// </summary>
    protected override bool IsValid(uint value)
    {
        return value <= Maximum && value >= Minimum;
    }

    protected override uint ConvertVariableToValue(object value)
    {
        return Convert.ToUInt32(value);
    }
}
