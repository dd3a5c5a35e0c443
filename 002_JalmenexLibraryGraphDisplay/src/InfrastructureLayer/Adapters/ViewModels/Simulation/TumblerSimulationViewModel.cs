/*
 * Simulates a two-state tumbler bound to one variable. _isStateTrue selects the background and
 * thumb colors and the side the thumb sits on. The state comes in through UpdateValue for the
 * bound variable, and releasing the Ok hardware button flips it locally. Every color passes
 * through ChangeAlphaChannelService and is drawn at half alpha when the control is read-only.
 * Corner radius, thumb margin and thumb diameter come from the control's cross dimension: height
 * when horizontal, width when vertical. Focus swaps the border brush and thickness for the theme's
 * selection values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;
using static Jalmenex.LibraryGraphDisplay.Simulation.ExecutableAction;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

/// <summary>
/// ViewModel Тумблера для симуляции display стенда.
/// </summary>
public sealed class TumblerSimulationViewModel:ControlSimulationViewModel, IStateChangingByButtonControl, ISelectableControl
{
    /// <summary>
    /// Alpha factors passed to ChangeAlphaChannel: full for editable controls, half for read-only
    /// ones.
    /// </summary>
    private const double DefaultOpacity = 1.0;
    private const double DisabledAlphaFactor = 0.5;
    private bool _isStateTrue;
    private readonly IVariable? _variable;
    private readonly bool _readOnly;
    private readonly long _borderColor, _backgroundTrueBorder,
        _backgroundFalseBorder, _tumblerColorTrueProperty, _tumblerColorFalseProperty;
    private readonly IActionGroup? _actionGroup;
    private readonly ControlOrientation _controlOrientation;
    private readonly ChangeAlphaChannelService _changeAlphaChannelService;
    private bool _isFocused;

    public TumblerSimulationViewModel(VisualControlModel control, 
        IReadOnlyThemeManager themeManager, 
        ISimulationService simulationService,
        ChangeAlphaChannelService changeAlphaChannelService)
        :base(control, themeManager, simulationService)
    {
        _readOnly = GetPropertyValue<bool>(VisualControlModel.ReadOnlyPropertyName);
        // A null variable means there is no action group, and UpdateValue ignores every update.
        _variable = control.GetProperty<PropertyVariable>("Variable").Variable;
        _borderColor = GetPropertyValue<long>(nameof(VisualControlModel.BorderColor));
        _backgroundTrueBorder = GetPropertyValue<long>(nameof(VisualControlModel.Color));
        _backgroundFalseBorder = GetPropertyValue<long>(nameof(VisualControlModel.ColorFalse));
        _tumblerColorTrueProperty = GetPropertyValue<long>(nameof(VisualControlModel.TumblerColorTrue));
        _tumblerColorFalseProperty = GetPropertyValue<long>(nameof(VisualControlModel.TumblerColorFalse));
        _controlOrientation =
            GetPropertyValue<ControlOrientation>(nameof(VisualControlModel.ControlOrientation));
        // One EditVariable action for the bound variable; GetActionGroup returns it for every
        // event type.
        _actionGroup = _variable is not null
            ? new ActionGroup(new List<IAction>
            {
                new DeviceActionWithVariable(ActionType.EditVariable, _variable)
            })
            : null;
        CanBeSelected = !_readOnly; 
        _changeAlphaChannelService = changeAlphaChannelService;
        // Thumb geometry depends on the theme's selection border width and the brush on its color,
        // so theme changes re-raise them.
        Messenger.Register<TumblerSimulationViewModel, FocusBorderThicknessChangedMessage>(this,
            (_, _) =>
            {
                OnPropertyChanged(nameof(ThumbMargin));
                OnPropertyChanged(nameof(ThumbDiameter));
                OnPropertyChanged(nameof(ShapeThickness));
            });
        Messenger.Register<TumblerSimulationViewModel, FocusBorderColorChangedMessage>(this,
            (_, _) => OnPropertyChanged(nameof(BorderBrush)));
    }

    /// <summary>
    /// Half the cross dimension, truncated, rounds the ends fully: height 25 gives 12.
    /// </summary>
    public long CornerRadius => (long) (DimensionForCalculation / 2);

    /// <summary>
    /// A tenth of the cross dimension plus the larger of the two border widths. Example: height 40,
    /// border 1 and selection width 3 give 4 + 3 = 7. Taking the maximum keeps the thumb the same
    /// size whether or not the control is focused.
    /// </summary>
    public double ThumbMargin => (DimensionForCalculation / 10) + Math.Max(BorderThickness, ThemeManager.CurrentTheme.ControlSelectedBorderWidth);

    /// <summary>
    /// Example: 40 - 2 * 7 = 26.
    /// </summary>
    public double ThumbDiameter => DimensionForCalculation - 2 * ThumbMargin;

    /// <summary>
    /// Vertical tumblers put the thumb at the top when true and the bottom when false; horizontal
    /// ones always center it vertically.
    /// </summary>
    public VerticalAlignment ThumbVerticalAlignment => !IsHorizontal ? 
        _isStateTrue ? VerticalAlignment.Top : VerticalAlignment.Bottom : VerticalAlignment.Center;

    /// <summary>
    /// Horizontal tumblers put the thumb right when true and left when false; vertical ones center
    /// it horizontally.
    /// </summary>
    public HorizontalAlignment ThumbHorizontalAlignment =>
        !IsHorizontal ? HorizontalAlignment.Center : _isStateTrue ? HorizontalAlignment.Right : HorizontalAlignment.Left;

    public int ShapeThickness => !_isFocused ? BorderThickness : ShapeThicknessIfFocused;
    public bool CanBeSelected { get; init; }
    public Color BorderBrush => !_isFocused ? BorderBrushIfNotFocused : BorderBrushIfFocused;

    public override Color BorderColor => GetColorWithAlphaIfReadOnly(_borderColor);

    public Color Background => GetColorWithAlphaIfReadOnly(_isStateTrue ? _backgroundTrueBorder : _backgroundFalseBorder);

    public Color BackgroundTumbler => GetColorWithAlphaIfReadOnly(_isStateTrue ? _tumblerColorTrueProperty : _tumblerColorFalseProperty);

    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        // With no bound variable, _variable?.Id is null and never equals a Guid, so every update
        // returns here.
        if(_variable?.Id != variable)
            return;
        // Convert.ToBoolean maps 0 to false and any other number to true.
        _isStateTrue = Convert.ToBoolean(value);
        NotifyPropertyChanged();
    }

    private Color GetColorWithAlphaIfReadOnly(long color)
    {
        return _changeAlphaChannelService.ChangeAlphaChannel(color, _readOnly ? DisabledAlphaFactor : DefaultOpacity);
    }

    private Color BorderBrushIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;

    private double DimensionForCalculation => IsHorizontal ? Height : Width;

    private bool IsHorizontal => _controlOrientation == ControlOrientation.Horizontal;

    /// <summary>
    /// Uses BorderColor, so the unfocused border also gets the read-only alpha.
    /// </summary>
    private Color BorderBrushIfNotFocused => BorderColor;

    private int ShapeThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;

    /// <summary>
    /// Raises only the properties that depend on _isStateTrue.
    /// </summary>
    private void NotifyPropertyChanged()
    {
        OnPropertyChanged(nameof(Background));
        OnPropertyChanged(nameof(BackgroundTumbler));
        OnPropertyChanged(nameof(ThumbVerticalAlignment));
        OnPropertyChanged(nameof(ThumbHorizontalAlignment));
    }

    public bool IsFocused
    {
        get => _isFocused;
        set
        {
            if (_isFocused == value) return;
            _isFocused = value;
            OnPropertyChanged(nameof(ShapeThickness));
            OnPropertyChanged(nameof(BorderBrush));
            OnPropertyChanged(nameof(ThumbMargin));
            OnPropertyChanged(nameof(ThumbDiameter));
        }
    }

    public bool IsDefaultFocused => false;

    public IActionGroup? GetActionGroup(string eventType)
    {
        return _actionGroup;
    }

    public bool TryHandleButtonAction(ActionEvent eventType, Button button)
    {
        // Non-Ok buttons are left unhandled.
        if (button != Button.Ok)
        {
            return false;
        }

        // Any other Ok event reports handled without changing state, so the flip happens once, on
        // release.
        if (eventType != ActionEvent.UnPressed)
        {
            return true;
        }

        // Only the local state and its notifications change in this method; no value is sent to
        // the simulation service from here.
        _isStateTrue = !_isStateTrue;
        NotifyPropertyChanged();
        return false;
    }
}
