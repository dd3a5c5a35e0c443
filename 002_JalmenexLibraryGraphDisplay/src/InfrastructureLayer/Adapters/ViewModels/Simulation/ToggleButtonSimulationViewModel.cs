/*
 * Holds the state of one button in a simulated toggle-button group. Name and Value are fixed at
 * construction, and IsChecked, IsFocused and IsEnabled notify only on a real change. The owning
 * group reads Value either as a radio value or as a bit index into a checkbox mask.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

/// <summary>
/// Viewmodel для одной кнопки в ToggleButtonsControl
/// </summary>
internal class ToggleButtonSimulationViewModel : ObservableRecipient
{
    private bool _isChecked;
    private bool _isFocused;
    private bool _isEnabled;
    public string Name { get; init; }
    /// <summary>
    /// The radio value written to the variable, or for checkboxes the bit position in the
    /// variable's mask.
    /// </summary>
    public uint Value { get; init; }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            if (IsFocused == value) return;
            _isFocused = value;
            OnPropertyChanged(nameof(IsFocused));
        }
    }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            if (IsChecked == value) return;
            _isChecked = value;
            OnPropertyChanged(nameof(IsChecked));
        }
    }

    public bool IsEnabled
    {
        get => _isEnabled; 
        set
        {
            if (IsEnabled == value) return;
            _isEnabled = value;
            OnPropertyChanged(nameof(IsEnabled));
        }
    }

    public ToggleButtonSimulationViewModel(string name, uint value, bool isEnabled)
    {
        Name = name;
        Value = value;
        // Assigned to the field directly, so construction raises no IsEnabled notification.
        _isEnabled = isEnabled;
    }
}
