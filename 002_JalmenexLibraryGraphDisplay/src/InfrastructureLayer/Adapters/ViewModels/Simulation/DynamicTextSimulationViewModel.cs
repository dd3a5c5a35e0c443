/*
 * Shows a drop-down text control during simulation, bound to one variable through the base class.
 * The constructor copies the control's "Strings" group into an observable list and selects the
 * first item. It works out the minimum height from the font, border and padding. Choosing an item
 * sends its bound value to the simulation service. UpdateValue selects the item that matches an
 * incoming value, or adds a single out-of-range item when nothing matches. A focus-border message
 * makes the view re-read padding-dependent layout values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using GongSolutions.Wpf.DragDrop.Utilities;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class DynamicTextSimulationViewModel : VariableBindedControlSimulationViewModel
{
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
    private IStringGroupItem _selectedString;
    /// <summary>
    /// Only item that was not in the configured string group; it stays null until a value arrives
    /// that matches no item.
    /// </summary>
    private IStringGroupItem? _outOfRangeString;
    /// <summary>
    /// Worked out once in the constructor; it is not recomputed when the border thickness changes
    /// later.
    /// </summary>
    public double MinHeight;

    public DynamicTextSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
        CalculatePaddingForControlService calculatePaddingForControlService
    )
        : base(control, themeManager, simulationService)
    {
        StringGroup stringGroup = GetPropertyValue<StringGroup>("Strings");
        // A copy of the items, so the out-of-range item can be added or removed without touching
        // the stored string group.
        Strings = new ObservableCollection<IStringGroupItem>(stringGroup.StringGroupItems);
        // Null when the group is empty.
        _selectedString = Strings.FirstOrDefault()!;
        IsArrowVisible = !GetPropertyValue<bool>("ReadOnly");
        // Must be assigned before the next line, because Padding calls this service.
        _calculatePaddingForControlService = calculatePaddingForControlService;
        MinHeight = calculateHeightForControlWithTextService.CalculateHeight(FontSize, BorderThickness, Padding);

        // Padding, TextPadding and ArrowMargin all derive from BorderThickness through the padding
        // service, so each one is re-announced when the focus border changes.
        Messenger.Register<FocusBorderThicknessChangedMessage>(
            this,
            (_, _) =>
            {
                OnPropertyChanged(nameof(Padding));
                OnPropertyChanged(nameof(TextPadding));
                OnPropertyChanged(nameof(ArrowMargin));
            });
    }

    public ObservableCollection<IStringGroupItem> Strings { get; }
    /// <summary>
    /// Takes only the horizontal padding, so the text lines up with the arrow's right margin.
    /// </summary>
    public Thickness TextPadding => new(Padding.Left, 0, Padding.Right, 0);
    public Thickness TextMargin => new(0, 1, 0, -1);
    public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);
#pragma warning disable CA1822
    public HorizontalAlignment HorizontalAlignment => HorizontalAlignment.Left;
#pragma warning restore CA1822
    public Thickness ArrowMargin => new(0, 0, Padding.Right, 0);
    public double ArrowScale => FontSize / DefaultFontSize;
    public bool IsArrowVisible { get; }
    /// <summary>
    /// Enum.GetValues sorts by value, so this is the lowest DefaultFontsSizes value. ArrowScale
    /// divides the font size by it: for example, 18 over 12 gives 1.5.
    /// </summary>
    protected double DefaultFontSize => (int)Enum.GetValues(typeof(DefaultFontsSizes)).Cast<DefaultFontsSizes>().First();

    public IStringGroupItem SelectedString
    {
        get => _selectedString;

        set
        {
            _selectedString = value;
            OnPropertyChanged();
            if (_selectedString is not null)
            {
                // An item picked in the view sends its bound value to the host; UpdateValue writes
                // the field directly instead, so no echo is sent.
                SimulationService.UpdateHostWithVariableValue(ValueVariableId, _selectedString.BindedVariableValue);
            }
        }
    }

    internal override void UpdateValue(Guid variable, object value)
    {
        // The base class handles its own part of the update first; only the value variable drives
        // the selection below.
        base.UpdateValue(variable, value);
        if (variable != ValueVariableId)
        {
            return;
        }

        uint converted = Convert.ToUInt32(value);
        IStringGroupItem? current = Strings.FirstOrDefault(s => s.BindedVariableValue == converted);
        // Compares references, so the out-of-range item is kept only when the same instance
        // matched the new value. For example, 7 then 7 keeps it, while 7 then 1 removes it.
        if (_outOfRangeString != null && !ReferenceEquals(current, _outOfRangeString))
        {
            Strings.Remove(_outOfRangeString);
        }

        if (current == null)
        {
            _outOfRangeString = new StringGroupItem
            {
                BindedVariableValue = converted,
                StringValue = string.Format(Resources.SimulationDynamicStringOutOfRange, converted),
            };
            Strings.Add(_outOfRangeString);
            current = _outOfRangeString;
        }

        _selectedString = current;
        OnPropertyChanged(nameof(SelectedString));
    }
}
