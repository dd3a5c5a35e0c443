/*
 * Abstract base for parameter rows in a simulation. It copies a parameter's name, unit and
 * visibility variable id, and it starts visible. Value updates and selection are left to
 * subclasses, and setting IsVisible raises a change notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using System;


using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal abstract class BaseParameterSimulationViewModel : ObservableObject
{
    protected const int DefaultPadding = 2;

    protected BaseParameterSimulationViewModel(Parameter parameter)
    {
        Name = parameter.Name;
        MeasuringUnit = parameter.MeasuringUnit;
        VisibilityVariableId = parameter.Visibility.Id;
    }

    public string Name { get; set; }

    public string MeasuringUnit { get; set; }

    public Guid? VisibilityVariableId { get; }

    public abstract void UpdateValue(Guid variableId, object value);

    private bool _isVisible = true;

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            // Notifies on every set, even when the value has not changed.
            _isVisible = value;
            OnPropertyChanged();
        }
    }
    public abstract bool IsSelected { get; set; }
}
