/*
 * Simulates a group of toggle buttons bound to one variable in two modes. As radio buttons, the
 * variable holds the Value of the checked button; as checkboxes, it is a bit mask and each
 * button's Value is a bit index. Values from the simulation enter through UpdateValue and set the
 * children's IsChecked. Clicks through TurnOnToggleButtonCommand and the Up/Down/Ok hardware
 * buttons through TryHandleButtonAction both reach UpdateValueFromControl. That method changes the
 * local check state and then sends the new variable value to the simulation service.
 * _selectedIndex tracks the child that hardware buttons act on, and IsFocused is mirrored onto
 * that child.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Simulation;
using static Jalmenex.LibraryGraphDisplay.Simulation.ExecutableAction;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

/// <summary>
/// ViewModel группы переключателей для симуляции.
/// </summary>
internal class ToggleButtonsSimulationViewModel : VariableBindedControlSimulationViewModel, IStateChangingByButtonControl, ISelectableControl
{
    /// <summary>
    /// Divisor for MarkSize: a 20-pixel button gets a 10-pixel mark.
    /// </summary>
    private const int MarkSizeCoefficient = 2;
    /// <summary>
    /// Divisor for TextMargin in integer division: font size 14 gives a margin of 4.
    /// </summary>
    private const int TextMarginCoefficient = 3;

    /// <summary>
    /// Receives the values produced by user input, and for checkboxes supplies the current mask.
    /// </summary>
    private readonly ISimulationService _simulationService;
    /// <summary>
    /// Decides whether clicks move focus and whether hardware buttons are handled at all.
    /// </summary>
    private readonly SimulationDisplayType _simulationDisplayType;

    /// <summary>
    /// Index into ToggleButtonSimulationViewModels of the child that Up, Down and Ok act on.
    /// </summary>
    private int _selectedIndex;
    private bool _isFocused;

    public ToggleButtonsType ToggleButtonsType { get; init; }
    public Color ToggleButtonColor { get; init; }
    public Color ToggleButtonFillColor { get; init; }
    public int ToggleButtonThickness { get; init; }
    public Color MarkColor { get; init; }
    public double CellWidth { get; init; }
    public double CellHeight { get; init; }
    public string ToggleButtonsOrientation { get; init; }
    public ObservableCollection<ToggleButtonSimulationViewModel> ToggleButtonSimulationViewModels { get; }
    /// <summary>
    /// Read from the current theme on each access, so a FocusBorderThicknessChangedMessage only
    /// needs to re-raise the dependent properties.
    /// </summary>
    public int BorderThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;
    public int MaxActiveToggleButtonsCount { get; init; }
    public double ToggleButtonSize { get; init; }
    public Color ColorIfNotFocused { get; init; }
    public int BorderThicknessIfNotFocused { get; init; }
    public double MarkSize { get; init; }
    public int TextMargin { get; init; }

    /// <summary>
    /// Keeps the border plus padding at 6 on every side: thickness 1 gives padding 5, thickness 3
    /// gives padding 3. The content therefore does not shift when focus changes the border width.
    /// </summary>
    public override Thickness Padding =>
        new(1 + (5 - BorderThickness));

    public override Color BorderColor => _isFocused ? SelectedBorderColor : ColorIfNotFocused;

    /// <summary>
    /// Focus switches between the theme's selection width and the control's own border width.
    /// </summary>
    public int BorderThickness => _isFocused ? BorderThicknessIfFocused : BorderThicknessIfNotFocused;

    public ICommand TurnOnToggleButtonCommand { get; init; }

    public ToggleButtonsSimulationViewModel(VisualControlModel control,
        GraphicInterfaces.IReadOnlyThemeManager themeManager,
        ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        SimulationDisplayType simulationDisplayType)
        : base(control, themeManager, simulationService)
    {
        _simulationService = simulationService;
        _simulationDisplayType = simulationDisplayType;
        ToggleButtonsType =
            GetPropertyValue<ToggleButtonsType>(nameof(VisualControlModel.ToggleButtonsType));
        ToggleButtonColor = GetPropertyValue<long>(nameof(VisualControlModel.ToggleButtonColor))
            .ToMediaColor();
        ToggleButtonFillColor = GetPropertyValue<long>(nameof(VisualControlModel.ToggleButtonFillColor))
            .ToMediaColor();
        ToggleButtonThickness = GetPropertyValue<int>(nameof(VisualControlModel.ToggleButtonThickness));
        MarkColor = GetPropertyValue<long>(nameof(VisualControlModel.ToggleButtonMarkColor)).ToMediaColor();
        CellWidth = Convert.ToDouble(GetPropertyValue(nameof(VisualControlModel.CellWidth)));
        CellHeight = Convert.ToDouble(GetPropertyValue(nameof(VisualControlModel.CellHeight)));
        // The orientation property is stored as its string form; a null result throws.
        ToggleButtonsOrientation = GetPropertyValue(nameof(VisualControlModel.ControlOrientation)).ToString() ??
                                   throw new InvalidOperationException();
        MaxActiveToggleButtonsCount =
            Convert.ToInt32(GetPropertyValue(nameof(VisualControlModel.ActiveToggleButtons)));
        // Buttons are sized from the font size converted to pixels, and MarkSize below is derived
        // from that result.
        ToggleButtonSize = calculateHeightForControlWithTextService.CalculateFontSizeInPixels(FontSize);
        BorderThicknessIfNotFocused = GetPropertyValue<int>(nameof(VisualControlModel.BorderThickness));
        ColorIfNotFocused = GetPropertyValue<long>(nameof(VisualControlModel.BorderColor)).ToMediaColor();
        MarkSize = ToggleButtonSize / MarkSizeCoefficient;
        TextMargin = FontSize / TextMarginCoefficient;

        // One child per entry of the Strings property, using its text and bound value. Each child
        // starts enabled only if the group is selectable, so a read-only group starts with every
        // child disabled.
        ToggleButtonSimulationViewModels = new ObservableCollection<ToggleButtonSimulationViewModel>
        (GetPropertyValue<StringGroup>(nameof(VisualControlModel.Strings)).
            Strings.
            Select(item => new ToggleButtonSimulationViewModel(item.StringValue, item.BindedVariableValue, CanBeSelected)));

        TurnOnToggleButtonCommand = new RelayCommand<ToggleButtonSimulationViewModel>(TurnOnToggleButton);
        // Theme focus settings can change at run time. Only the notifications are re-raised,
        // because the values are read from the theme on demand.
        Messenger.Register<ToggleButtonsSimulationViewModel, FocusBorderThicknessChangedMessage>(this,
            (_, _) =>
            {
                OnPropertyChanged(nameof(Padding));
                OnPropertyChanged(nameof(BorderThickness));
            });
        Messenger.Register<ToggleButtonsSimulationViewModel, FocusBorderColorChangedMessage>(this,
            (_, _) => OnPropertyChanged(nameof(BorderColor)));
    }

    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        // Values of other variables are left to the base class.
        if (variable != ValueVariableId) return;
        switch (ToggleButtonsType)
        {
            case ToggleButtonsType.RadioButton:
            {
                // Unchecks the button holding a different value, then checks the matching one.
                // Example: buttons 0, 1, 2 with 1 checked and new value 2 leave only 2 checked. If
                // no button has the new value, the old one is cleared and none is checked.
                var newValue = Convert.ToUInt32(value);
                TurnOffRadioButton(newValue);
                TurnOnRadioButton(newValue);
                break;
            }
            case ToggleButtonsType.CheckBox:
            {
                // The uint becomes 4 bytes, so the BitArray has 32 entries, and each button's
                // Value must be below 32. With BitConverter's usual little-endian layout, entry i
                // is bit i: value 5 (binary 101) checks the buttons with Value 0 and 2.
                var bitArray = new BitArray(BitConverter.GetBytes(Convert.ToUInt32(value)));
                ToggleButtonSimulationViewModels.ForEach(item =>
                    item.IsChecked = bitArray[(int)item.Value]);
                // A new mask can change the checked count, so the limit on active buttons is
                // reapplied.
                if (CanBeSelected)
                {
                    UpdateToggleButtonsEnabled();
                }

                break;
            }
            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Moves hardware focus to the next enabled button, wrapping to the first enabled one. Example:
    /// four buttons with index 3 find nothing after it, so focus goes to index 0. If no button is
    /// enabled, focus is cleared and the index stays.
    /// </summary>
    private void IncrementSelectedIndex()
    {
        // Indexing here needs a non-empty collection; an empty group throws.
        ToggleButtonSimulationViewModels[_selectedIndex].IsFocused = false;
        var toggleButton = ToggleButtonSimulationViewModels.Skip(_selectedIndex + 1).
            FirstOrDefault(item => item.IsEnabled) ?? ToggleButtonSimulationViewModels.FirstOrDefault(item => item.IsEnabled);
        ChangeSelectedIndex(toggleButton);
    }
    
    /// <summary>
    /// Mirror of IncrementSelectedIndex: takes the nearest enabled button before the current one,
    /// or wraps to the last enabled one.
    /// </summary>
    private void DecrementSelectedIndex()
    {
        ToggleButtonSimulationViewModels[_selectedIndex].IsFocused = false;
        var toggleButton = ToggleButtonSimulationViewModels.Take(_selectedIndex).
            LastOrDefault(item => item.IsEnabled) ?? ToggleButtonSimulationViewModels.LastOrDefault(item => item.IsEnabled);
        ChangeSelectedIndex(toggleButton);
    }

    private void ChangeSelectedIndex(ToggleButtonSimulationViewModel? toggleButton)
    {
        // A null result comes from a group with no enabled buttons. The previous button was
        // already unfocused, so nothing stays focused.
        if (toggleButton is null) return;
        toggleButton.IsFocused = true;
        _selectedIndex = ToggleButtonSimulationViewModels.IndexOf(toggleButton);
    }

    /// <summary>
    /// Command handler for clicks. Focus follows the click only in push-button display mode; in
    /// other modes only the value changes.
    /// </summary>
    private void TurnOnToggleButton(ToggleButtonSimulationViewModel? toggleButton)
    {
        if (toggleButton is null) return;
        UpdateValueFromControl(toggleButton);
        if (_simulationDisplayType == SimulationDisplayType.PushButtonDisplay)
        {
            UpdateFocusedToggleButton(toggleButton);
        }
    }

    private void UpdateValueFromControl(ToggleButtonSimulationViewModel toggleButton)
    {
        switch (ToggleButtonsType)
        {
            case ToggleButtonsType.RadioButton:
                toggleButton.IsChecked = true;
                TurnOffRadioButton(toggleButton.Value);
                break;
            case ToggleButtonsType.CheckBox:
                // Checkboxes ignore clicks in a read-only group. Radio buttons have no such check
                // here.
                if (!CanBeSelected) break;
                toggleButton.IsChecked = !toggleButton.IsChecked;
                UpdateToggleButtonsEnabled();
                break;
            default:
                throw new NotSupportedException();
        }

        // Without a bound variable, only the local check state changes.
        if (ValueVariableId == Guid.Empty) return;
        _simulationService.UpdateHostWithVariableValue(ValueVariableId, DetermineNewValue(toggleButton.Value));
    }

    private void TurnOffRadioButton(uint newValue)
    {
        var previouslyChecked = ToggleButtonSimulationViewModels.FirstOrDefault(item =>
            item.Value != newValue && item.IsChecked);
        if (previouslyChecked is not null)
        {
            previouslyChecked.IsChecked = false;
        }
    }

    private void TurnOnRadioButton(uint newValue)
    {
        var previouslyUnchecked = ToggleButtonSimulationViewModels.FirstOrDefault(item =>
            item.Value == newValue && !item.IsChecked);

        if (previouslyUnchecked is not null)
        {
            previouslyUnchecked.IsChecked = true;
        }
    }

    private void UpdateFocusedToggleButton(ToggleButtonSimulationViewModel toggleButton)
    {
        if (!ReferenceEquals(ToggleButtonSimulationViewModels[_selectedIndex], toggleButton))
        {
            ToggleButtonSimulationViewModels[_selectedIndex].IsFocused = false;
            toggleButton.IsFocused = true;
            _selectedIndex = ToggleButtonSimulationViewModels.IndexOf(toggleButton);
        }
    }

    private uint DetermineNewValue(uint value)
    {
        // Radio: the button's value itself. Checkbox: the bit is toggled against the variable's
        // current value from the service, not rebuilt from local state. Shift binds tighter than
        // XOR. Example: current 5 and button Value 1 give 5 ^ 2 = 7; Value 0 gives 5 ^ 1 = 4.
        return ToggleButtonsType switch
        {
            ToggleButtonsType.RadioButton => value,
            ToggleButtonsType.CheckBox => Convert.ToUInt32(_simulationService.GetVariableValueById(ValueVariableId)) ^ 1u << (int) value,
            _ => throw new NotSupportedException()
        };
    }

    private void UpdateToggleButtonsEnabled()
    {
        // Once the checked count reaches the limit, only checked buttons stay enabled, so they can
        // be unchecked but no others checked. With limit 2 and two checked, the rest are disabled.
        // A limit of 0 always takes this branch.
        if (ToggleButtonSimulationViewModels.Count(item => item.IsChecked) >= MaxActiveToggleButtonsCount)
        {
            ToggleButtonSimulationViewModels.ForEach(item => item.IsEnabled = item.IsChecked);
        }
        else
        {
            ToggleButtonSimulationViewModels.ForEach(item => item.IsEnabled = true);
        }
    }
    /// <summary>
    /// Group focus is passed to the child at _selectedIndex. Every border-related property is
    /// re-raised because all three depend on _isFocused.
    /// </summary>
    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            if (IsFocused == value) return;
            _isFocused = value;
            ToggleButtonSimulationViewModels[_selectedIndex].IsFocused = value;
            OnPropertyChanged(nameof(BorderThickness));
            OnPropertyChanged(nameof(BorderColor));
            OnPropertyChanged(nameof(Padding));
            OnPropertyChanged(nameof(IsFocused));
        }
    }

    public bool IsDefaultFocused => false;

    public bool TryHandleButtonAction(ActionEvent eventType, Button button)
    {
        // Only events other than Pressed and UnPressed are handled, and never on a touch-screen
        // display. Returning false leaves the event unhandled.
        if (eventType is ActionEvent.Pressed or ActionEvent.UnPressed ||
            _simulationDisplayType == SimulationDisplayType.TouchScreenDisplay)
        {
            return false;
        }
        switch (button)
        {
            // Down moves forward through the list and Up moves backward, both skipping disabled
            // buttons.
            case Button.Down:
                IncrementSelectedIndex();
                break;
            case Button.Up:
                DecrementSelectedIndex();
                break;
            case Button.Ok:
            {
                var item = ToggleButtonSimulationViewModels[_selectedIndex];
                // Only a radio button is set checked beforehand; a checkbox is toggled by
                // UpdateValueFromControl, so Ok on a checked checkbox unchecks it.
                if (ToggleButtonsType == ToggleButtonsType.RadioButton) item.IsChecked = true;
                UpdateValueFromControl(item);
                break;
            }
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// The group provides no action group for any event.
    /// </summary>
    public IActionGroup? GetActionGroup(string eventType)
    {
        return null;
    }
}
