/*
 * Presents a boolean parameter as a toggle switch. The constructor reads the border thickness,
 * font size and read-only flag from the hosting control and derives the switch height from them.
 * It attaches a boolean-change action only when the value is editable. All of the switch geometry
 * follows from that height. UpdateValue stores the state for its own variable and notifies the two
 * properties that depend on it.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class BooleanParameterSimulationViewModel : BaseParameterSimulationViewModel, IActionParameter
{
    private static readonly Color BackgroundFalseColor = Color.FromRgb(192, 192, 192);
    private static readonly Color BackgroundTrueColor = Color.FromRgb(255, 255, 255);

    private bool _state;
    private readonly Guid _valueVariableId;

    public BooleanParameterSimulationViewModel(Parameter parameter,
                                               IPropertyProvider controlModel,
                                               DomainLayer.CalculateHeightForControlWithTextService calculateMinHeightService)
        : base(parameter)
    {
        _valueVariableId = parameter.Variable.Id;
        ThumbColor = Color.FromRgb(0x2A, 0x8C, 0x79); // #2A8C79
        var borderThicknessProperty = controlModel.GetProperty("EditedCellBorderThickness");
        BorderThickness = Convert.ToInt32(borderThicknessProperty.Value);
        var fontSizeProperty = controlModel.GetProperty("FontSize");
        FontSize = Convert.ToInt32(fontSizeProperty.Value);
        // The height comes from the font size and border thickness plus a uniform padding of
        // DefaultPadding (2) on every side.
        Height = calculateMinHeightService.CalculateHeight(FontSize, BorderThickness, new Thickness(DefaultPadding));
        var isReadOnlyProperty = controlModel.GetProperty("ReadOnly");
        // This is a direct cast, so the ReadOnly property must hold a boxed bool.
        var valueIsReadOnly = (bool)isReadOnlyProperty.Value;
        // For a read-only value Action stays null and no change action is offered. Otherwise the
        // group holds a single VariableBooleanChange action on the parameter's variable.
        Action = valueIsReadOnly
            ? null
            : new ActionGroup(new List<IAction> { new DeviceActionWithVariable(ActionType.VariableBooleanChange, parameter.Variable) });
    }

    private int BorderThickness { get; }

    public Color BackgroundColor => _state ? BackgroundTrueColor : BackgroundFalseColor;

    public HorizontalAlignment ThumbHorizontalAlignment => _state ? HorizontalAlignment.Right : HorizontalAlignment.Left;

    public Color ThumbColor { get; }

    public int FontSize { get; }

    public double Height { get; }

    public double Width => Height * 2;

    public long CornerRadius => (long)(Height / 2);

    /// <summary>
    /// Worked example: a height of 30 and a border of 1 give a thumb margin of 4, a thumb diameter
    /// of 22, a width of 60 and a corner radius of 15.
    /// </summary>
    public double ThumbMargin => (Height / 10) + BorderThickness;

    public double ThumbDiameter => Height - 2 * ThumbMargin;

    public override void UpdateValue(Guid variableId, object value)
    {
        if (variableId != _valueVariableId)
            return;

        _state = Convert.ToBoolean(value);

        // Only BackgroundColor and ThumbHorizontalAlignment read _state, so these two
        // notifications cover every affected binding.
        OnPropertyChanged(nameof(BackgroundColor));
        OnPropertyChanged(nameof(ThumbHorizontalAlignment));
    }

    public override bool IsSelected { get; set; }
    public IActionGroup? Action { get; }
}
