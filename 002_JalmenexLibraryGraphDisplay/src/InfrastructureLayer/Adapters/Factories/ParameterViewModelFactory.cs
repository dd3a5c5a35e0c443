/*
 * Builds the editor-side view model for a parameter. It checks for an empty variable first, then
 * list display, then a bool variable, and otherwise builds the numeric model. Unlike the
 * simulation factory, the boolean choice here follows the variable type, not a tumbler display
 * format. Each helper passes the parameter's name and measuring unit, and the numeric helper adds
 * a zero-filled sample string sized from the digit settings.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Control;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using System.Linq;
using System.Text;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Factories;

internal sealed class ParameterViewModelFactory
{
    private readonly CalculateHeightForControlWithTextService _calculateMinHeightService;

    public ParameterViewModelFactory(CalculateHeightForControlWithTextService calculateMinHeightService)
    {
        _calculateMinHeightService = calculateMinHeightService;
    }

    public BaseParameterViewModel CreateParameterViewModel(Parameter parameter, IPropertyProvider controlModel)
    {
        if (parameter.Variable.IsEmpty)
        {
            return CreateEmptyParameterViewModel(parameter);
        }
        if (parameter.DisplayFormat == ParameterDisplayFormat.List)
        {
            return CreateDynamicTextParameterViewModel(parameter, controlModel);
        }
        if (parameter.Variable is not null && parameter.Variable.Type == VariableType.Bool)
        {
            return CreateBooleanParameterViewModel(parameter, controlModel);
        }
        return CreateNumericParameterViewModel(parameter, controlModel);
    }

    private static BaseParameterViewModel CreateEmptyParameterViewModel(Parameter parameter)
    {
        return new EmptyParameterViewModel(parameter.Name, parameter.MeasuringUnit);
    }

    /// <summary>
    /// The preview text is the first string group item, or an empty string when the group has no
    /// items.
    /// </summary>
    private BaseParameterViewModel CreateDynamicTextParameterViewModel(Parameter parameter, IPropertyProvider controlModel)
    {
        return new DynamicTextParameterViewModel(
            parameter.Name,
            parameter.MeasuringUnit,
            parameter.Strings.StringGroupItems.FirstOrDefault()?.StringValue ?? string.Empty,
            controlModel);
    }

    private BaseParameterViewModel CreateBooleanParameterViewModel(Parameter parameter, IPropertyProvider controlModel)
    {
        return new BooleanParameterViewModel(parameter.Name, parameter.MeasuringUnit, controlModel, _calculateMinHeightService);
    }

    private static BaseParameterViewModel CreateNumericParameterViewModel(Parameter parameter, IPropertyProvider controlModel)
    {
        var exampleStringBuilder = new StringBuilder();
        // Missing digit settings count as zero. CharactersCount must be at least DecimalPlaces, or
        // Enumerable.Repeat throws for the negative count.
        var decimalPlaces = parameter.DecimalPlaces ?? 0;
        var charactersCount = parameter.CharactersCount ?? 0;
        var integerPlacesCount = charactersCount - decimalPlaces;
        // With 5 characters and 2 decimal places the sample is "000.00": three integer zeros, a
        // dot and two fractional zeros. With 0 decimal places no dot is added.
        exampleStringBuilder.Append(new string(Enumerable.Repeat('0', integerPlacesCount).ToArray()));
        if (decimalPlaces > 0)
        {
            exampleStringBuilder.Append('.');
            exampleStringBuilder.Append(new string(Enumerable.Repeat('0', decimalPlaces).ToArray()));
        }
        return new NumericParameterViewModel(
            parameter.Name,
            parameter.MeasuringUnit,
            exampleStringBuilder.ToString(),
            controlModel);
    }
}
