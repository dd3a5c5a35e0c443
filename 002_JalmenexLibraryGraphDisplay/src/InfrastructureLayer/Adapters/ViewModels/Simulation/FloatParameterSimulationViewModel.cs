/*
 * Lets a Float parameter be edited during simulation. Its displayed precision comes from the
 * parameter's DecimalPlaces and its range is fixed to the full float range. Values are narrowed to
 * float on conversion and compared with a small tolerance.
 */
using System;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

using DomainLayer;
using DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Simulation;

/// <summary>
/// Представление для управления параметром типа Float на симуляции.
/// </summary>
internal sealed class FloatParameterSimulationViewModel : NumericParameterSimulationViewModel<double>
{
    private const float Inaccuracy = 1e-6f;

    public FloatParameterSimulationViewModel(
        Parameter parameter,
        IPropertyProvider controlModel,
        ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateMinHeightService)
        : base(parameter, controlModel, simulationService, calculateMinHeightService)
    {
        // A parameter without DecimalPlaces cannot be shown here, so construction fails with
        // InvalidOperationException.
        Precision = parameter.DecimalPlaces ?? throw new InvalidOperationException();

        Minimum = float.MinValue;
        Maximum = float.MaxValue;
    }
    
    /// <summary>
    /// Точность.
    /// </summary>
    public int Precision { get; }

    /// <summary>
    /// Проверяет, является ли значение в указанном диапазоне.
    /// </summary>
    protected override bool IsValid(double value)
    {
        // With bounds at float.MinValue and float.MaxValue the tolerance changes nothing. Only
        // values beyond float range fail, such as the infinity produced by narrowing a large
        // double, or NaN.
        return value <= Maximum + Inaccuracy && value >= Minimum - Inaccuracy;
    }

    protected override double ConvertVariableToValue(object value)
    {
        return Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }
}
