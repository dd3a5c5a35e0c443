/*
 * Floating-point parameter view model whose display precision comes from the parameter's decimal
 * places. Its bounds cover the whole float range. Values are converted through float and compared
 * against the bounds with a small tolerance.
 */
using System;
using System.Globalization;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class FloatParameterSimulationViewModel : NumericParameterSimulationViewModel<double>
{
    private const float Inaccuracy = 0.000001f;

    public FloatParameterSimulationViewModel(
        Parameter parameter,
        IPropertyProvider controlModel,
        ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateMinHeightService)
        : base(parameter, controlModel, simulationService, calculateMinHeightService)
    {
        // A parameter without DecimalPlaces cannot be shown, so construction fails.
        if (parameter.DecimalPlaces is not { } decimalPlaces)
        {
            throw new InvalidOperationException();
        }

        Precision = decimalPlaces;

        // With the bounds at the float limits, only values beyond float range fail IsValid.
        Minimum = float.MinValue;
        Maximum = float.MaxValue;
    }

    public int Precision { get; }

    protected override bool IsValid(double value) =>
        value <= Maximum + Inaccuracy && value >= Minimum - Inaccuracy;

    /// <summary>
    /// Converted through float, so double values carry float precision.
    /// </summary>
    protected override double ConvertVariableToValue(object value) =>
        Convert.ToSingle(value, CultureInfo.InvariantCulture);
}
