/*
 * Describes one trend line of a simulated chart. Its colour, thickness and relative position are
 * fixed at construction; only visibility changes, driven by code that matches updates against
 * VisibilityVariableId.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Color = System.Windows.Media.Color;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    internal sealed class ChartTrendSimulationViewModel : ObservableRecipient
    {
        private bool _isVisible;

        public ChartTrendSimulationViewModel(Guid visibilityVariableId, Color color, int thickness, double position)
        {
            Color = color;
            Thickness = thickness;
            RelativePosition = position;
            VisibilityVariableId = visibilityVariableId;

            // Set through the property so the line starts visible; the setter skips notification
            // when the value is unchanged.
            IsVisible = true;
        }

        public Color Color { get; }
        public int Thickness { get; }

        public double RelativePosition { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value) 
                    return;
                
                _isVisible = value;
                OnPropertyChanged();
            }
        }

        public Guid VisibilityVariableId { get; }
    }
}
