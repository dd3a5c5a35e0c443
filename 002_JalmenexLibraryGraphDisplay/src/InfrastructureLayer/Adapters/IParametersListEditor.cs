/*
 * Edits a parameter collection and returns the result; a flag says whether measuring units may be
 * edited.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

internal interface IParametersListEditor
{
    ParameterCollection Edit(ParameterCollection parameters, bool canEditMeasuringUnits);
}
