/*
 * Holds one trend line of a chart in simulation: its color, thickness, relative position and the
 * variable that controls its visibility. IsVisible raises a change notification only when its
 * value actually changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Color = System.Windows.Media.Color;
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class ChartTrendSimulationViewModel : ObservableRecipient
{
    public ChartTrendSimulationViewModel(Guid visibilityVariableId, Color color, int thickness, double position)
    {
        Color = color;
        Thickness = thickness;
        RelativePosition = position;
        VisibilityVariableId = visibilityVariableId;
        // The field starts as false, so this assignment goes through the change check and the
        // trend starts visible.
        IsVisible = true;
    }

    public Color Color { get; }

    public int Thickness { get; }

    public double RelativePosition { get; }

    private bool _isVisible = false;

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
