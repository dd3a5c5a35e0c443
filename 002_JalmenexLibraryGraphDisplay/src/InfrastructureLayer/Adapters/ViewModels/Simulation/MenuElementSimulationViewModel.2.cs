/*
 * Holds one simulated menu entry: its text, an optional variable id whose updates set its
 * visibility, and the action group returned when the entry is clicked while selected. IsVisible
 * starts true and raises a change notification on every set, even when the value is unchanged.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    internal class MenuElementSimulationViewModel : ObservableRecipient
    {
        private bool _isVisible = true;

        public MenuElementSimulationViewModel(string text, Guid? variableId, IActionGroup actionGroup)
        {
            Text = text;
            VariableId = variableId;
            ActionGroup = actionGroup;
        }

        public string Text { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged();
            }
        }

        public Guid? VariableId { get; }

        public IActionGroup ActionGroup { get; }
    }
}
