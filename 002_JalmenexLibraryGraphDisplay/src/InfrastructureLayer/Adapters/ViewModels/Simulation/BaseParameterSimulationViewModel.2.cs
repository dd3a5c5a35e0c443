/*
 * Base for simulated parameter rows. It copies the name, unit and visibility variable from a
 * Parameter and leaves value handling and selection to subclasses, which receive variable updates
 * and pick out their own ids.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    internal abstract class BaseParameterSimulationViewModel : ObservableObject
    {
        protected const int DefaultPadding = 2;

        /// <summary>
        /// Rows start visible until a visibility update arrives.
        /// </summary>
        private bool _isVisible = true;

        protected BaseParameterSimulationViewModel(Parameter parameter)
        {
            Name = parameter.Name;
            MeasuringUnit = parameter.MeasuringUnit;
            VisibilityVariableId = parameter.Visibility.Id;
        }

        public string Name { get; set; }
        public string MeasuringUnit { get; set; }
        public Guid? VisibilityVariableId { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged();
            }
        }

        public abstract void UpdateValue(Guid variableId, object value);
        public abstract bool IsSelected { get; set; }
    }
}
