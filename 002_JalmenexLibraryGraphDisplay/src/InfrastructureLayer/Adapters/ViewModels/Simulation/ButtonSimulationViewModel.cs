/*
 * Simulates a two-state button whose text, text color, background and unfocused border all follow
 * a boolean state. A bound variable sets the state through UpdateValue. When no variable is bound,
 * presses and releases of the Ok button set it in TryHandleButtonAction. Focus is tracked on its
 * own: while focused, the border color and shape thickness come from the current theme's selection
 * settings, and padding is recomputed from the active thickness. The constructor registers
 * messenger handlers that re-raise notifications when the focus border thickness or color changes.
 */
using System;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;
using static Jalmenex.LibraryGraphDisplay.Simulation.ExecutableAction;
using Color = System.Windows.Media.Color;

using Jalmenex.GraphicInterfaces;
using Button = Jalmenex.LibraryGraphDisplay.DomainLayer.Enums.Button;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class ButtonSimulationViewModel : ControlSimulationViewModel,
                                         IStateChangingByButtonControl, ISelectableControl
{
    private bool _isStateTrue;
    private readonly Guid _variableId;
    private readonly string _textTrue;
    private readonly string _textFalse;
    private readonly Color _borderTrueBrush;
    private readonly Color _borderFalseBrush;
    private readonly Color _textTrueForeground;
    private readonly Color _textFalseForeground;
    private readonly Color _backgroundTrueBorder;
    private readonly Color _backgroundFalseBorder;
    private readonly int _shapeThicknessIfNotFocused;
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
    private bool _isFocused;

    public ButtonSimulationViewModel(VisualControlModel control,
                                     IReadOnlyThemeManager themeManager,
                                     ISimulationService simulationService,
                                     ISpecification<VisualControlModel> canBeSelectedSpecification,
                                     CalculatePaddingForControlService calculatePaddingForControlService)
        : base(control, themeManager, simulationService)
    {
        // Takes the first bound variable id. With no variable bound this is Guid.Empty, which
        // IsVariableBound treats as unbound.
        _variableId = control.GetProperty<PropertyVariable>("Variable").VariablesIds.FirstOrDefault();
        _textTrue = GetPropertyValue<string>("TextTrue");
        _textFalse = GetPropertyValue<string>("TextFalse");
        _borderTrueBrush = ColorsConverter.ToMediaColor(GetPropertyValue<long>("LineColorTrue"));
        _borderFalseBrush = ColorsConverter.ToMediaColor(GetPropertyValue<long>("LineColorFalse"));
        _textTrueForeground = ColorsConverter.ToMediaColor(GetPropertyValue<long>("TextTrueForegroundColor"));
        _textFalseForeground = ColorsConverter.ToMediaColor(GetPropertyValue<long>("TextFalseForegroundColor"));
        _backgroundTrueBorder = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Color"));
        _backgroundFalseBorder = ColorsConverter.ToMediaColor(GetPropertyValue<long>("ColorFalse"));
        _shapeThicknessIfNotFocused = GetPropertyValue<int>("ShapeThickness");
        FontSize = GetPropertyValue<int>("FontSize");
        CornerRadius = GetPropertyValue<long>("CornerRadius");
        HorizontalAlignment = AlignmentConverter.ToHorizontalAlignment(
            GetPropertyValue<Enums.HorizontalAlignment>("HorizontalAlignment"));
        VerticalAlignment = AlignmentConverter.ToVerticalAlignment(
            GetPropertyValue<Enums.VerticalAlignment>("VerticalAlignment"));
        _calculatePaddingForControlService = calculatePaddingForControlService;
        CanBeSelected = canBeSelectedSpecification.IsSatisfied(control);

        // Padding and ShapeThickness are re-announced because the focused thickness is read from
        // the theme on every access.
        Messenger.Register<FocusBorderThicknessChangedMessage>(
            this, (recipient, message) =>
        {
            OnPropertyChanged(nameof(Padding));
            OnPropertyChanged(nameof(ShapeThickness));
        });

        // BorderBrush is the only property that reads the focus border color, so it is the only
        // one re-announced.
        Messenger.Register<FocusBorderColorChangedMessage>(
            this, (recipient, message) =>
        {
            OnPropertyChanged(nameof(BorderBrush));
        });
    }

    public string Text => _isStateTrue ? _textTrue : _textFalse;

    public Color Foreground => _isStateTrue ? _textTrueForeground : _textFalseForeground;

    /// <summary>
    /// Focus takes priority over state: a focused button shows the theme's selection color whatever
    /// its state.
    /// </summary>
    public Color BorderBrush => _isFocused ? BorderBrushIfFocused : BorderBrushIfNotFocused;

    public Color BackgroundBorder => _isStateTrue ? _backgroundTrueBorder : _backgroundFalseBorder;

    public int ShapeThickness => _isFocused ? ShapeThicknessIfFocused : _shapeThicknessIfNotFocused;

    public HorizontalAlignment HorizontalAlignment { get; }

  public VerticalAlignment VerticalAlignment { get; }

    public int FontSize { get; }

    public long CornerRadius { get; }

    public bool CanBeSelected { get; init; }

    private Color BorderBrushIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;

    private Color BorderBrushIfNotFocused => _isStateTrue ? _borderTrueBrush : _borderFalseBrush;

    private int ShapeThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;

    /// <summary>
    /// Padding depends on ShapeThickness, so it changes with focus. This is why IsFocused and the
    /// thickness message both notify Padding.
    /// </summary>
    public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(ShapeThickness);

    /// <summary>
    /// Raises the four properties that depend on _isStateTrue. ShapeThickness and Padding depend
    /// only on focus, so they are left out.
    /// </summary>
    private void NotifyPropertyChanged()
    {
        OnPropertyChanged(nameof(Text));
        OnPropertyChanged(nameof(Foreground));
        OnPropertyChanged(nameof(BorderBrush));
        OnPropertyChanged(nameof(BackgroundBorder));
    }

    /// <summary>
    /// The base call runs first, so visibility is handled even when the variable is not the state
    /// variable.
    /// </summary>
    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        if (variable != _variableId)
            return;

        _isStateTrue = Convert.ToBoolean(value);
        NotifyPropertyChanged();
    }


    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            // The early return on an unchanged value means repeated focus requests raise no
            // notifications.
            if (_isFocused == value)
                return;

            _isFocused = value;
            OnPropertyChanged(nameof(ShapeThickness));
            OnPropertyChanged(nameof(BorderBrush));
            OnPropertyChanged(nameof(Padding));
        }
    }

    public bool IsDefaultFocused => false;

    /// <summary>
    /// Looks up the property named after the event type, so the control must hold an action group
    /// property under that name.
    /// </summary>
    public IActionGroup GetActionGroup(string eventType) => Control.GetProperty<PropertyActionGroup>(eventType).ActionGroup;

    /// <summary>
    /// Only Ok presses and releases change the state, and only while no variable is bound; a bound
    /// button shows its variable's value instead. Every path returns false.
    /// </summary>
    public bool TryHandleButtonAction(ActionEvent eventType, Button button)
    {
        if (!IsOkButtonPressedOrReleased(button, eventType) || IsVariableBound())
            return false;

        // Pressed sets the state to true and UnPressed sets it to false, so the true look shows
        // only while the button is held.
        _isStateTrue = eventType == ActionEvent.Pressed;
        NotifyPropertyChanged();
        return false;
    }

    private static bool IsOkButtonPressedOrReleased(Button button, ActionEvent eventType) =>
        button == Button.Ok && (eventType == ActionEvent.Pressed || eventType == ActionEvent.UnPressed);

    private bool IsVariableBound() => _variableId != default;
}
