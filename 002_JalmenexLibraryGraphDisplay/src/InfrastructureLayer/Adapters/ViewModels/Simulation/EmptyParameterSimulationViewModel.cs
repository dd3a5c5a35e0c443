/*
 * Parameter view model with no display behaviour; it ignores every value update and keeps the
 * selection flag only as a plain auto-property.
 */
using System;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class EmptyParameterSimulationViewModel : BaseParameterSimulationViewModel
{
    public EmptyParameterSimulationViewModel(Parameter parameter) : base(parameter)
    {
    }

    public override void UpdateValue(Guid variableId, object value)
    {
    }

    public override bool IsSelected { get; set; }
}
