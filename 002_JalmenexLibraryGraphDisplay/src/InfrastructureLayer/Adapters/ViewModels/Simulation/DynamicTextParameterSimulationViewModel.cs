/*
 * Shows a parameter as a drop-down list of strings during simulation and keeps its selection in
 * step with one simulated variable in both directions. The constructor reads font, colour,
 * read-only and border settings from the control model and copies the parameter's string items
 * into an observable list. Picking an item in the view sends that item's bound value to the
 * simulation service. UpdateValue goes the other way: it selects the item that matches an incoming
 * value, and when none matches it adds a single out-of-range item instead. The selection and
 * edit-mode flags drive CanBeSelected, the border thickness and the padding, so their setters
 * raise change notifications for those derived properties too.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

internal sealed class DynamicTextParameterSimulationViewModel : BaseParameterSimulationViewModel
{
    private bool _isSelected;
    private bool _isInEditMode;
    /// <summary>
    /// Current item; it is the field that UpdateValue writes, so selection changes from the
    /// simulation do not go back out to the host.
    /// </summary>
    private IStringGroupItem _selectedString;
    /// <summary>
    /// Synthetic item for a value that has no matching string; it is null while every received
    /// value has matched.
    /// </summary>
    private IStringGroupItem? _outOfRangeString;
    private readonly int _selectionBorderThickness;
    private readonly Guid _valueVariableId;
    private readonly ISimulationService _simulationService;

    public DynamicTextParameterSimulationViewModel(
        Parameter parameter,
        IPropertyProvider controlModel,
        ISimulationService simulationService,
        CalculateHeightForControlWithTextService calculateMinHeightService)
        : base(parameter)
    {
        _simulationService = simulationService;
        // The casts below assume these properties hold an int-convertible value, a bool, and long
        // colours.
        BasePropertyElement fontSizeProp = controlModel.GetProperty("FontSize");
        BasePropertyElement isReadOnlyProp = controlModel.GetProperty("ReadOnly");
        BasePropertyElement foregroundColorProp = controlModel.GetProperty("Foreground");
        BasePropertyElement borderColorProp = controlModel.GetProperty("EditedCellBorderColor");
        BasePropertyElement borderThicknessProp = controlModel.GetProperty("EditedCellBorderThickness");

        FontSize = Convert.ToInt32(fontSizeProp.Value);
        IsReadOnly = (bool)isReadOnlyProp.Value;
        // The drop-down arrow is shown only when the parameter is editable.
        IsArrowVisible = !(bool)isReadOnlyProp.Value;
        ForegroundColor = ColorsConverter.ToMediaColor((long)foregroundColorProp.Value);
        BorderColor = ColorsConverter.ToMediaColor((long)borderColorProp.Value);
        _selectionBorderThickness = Convert.ToInt32(borderThicknessProp.Value);
        ArrowMargin = new Thickness(0, 0, 2, 0);
        TextMargin = new Thickness(0, 1, 0, -1);
        TextPadding = new Thickness(2, 0, 2, 0);
        // The items are copied into a new collection, so adding or removing the out-of-range item
        // does not change the parameter's own string group.
        Strings = new ObservableCollection<IStringGroupItem>(parameter.Strings!.StringGroupItems);
        // Minimum height comes from the font size, the edit border thickness and a uniform padding
        // of 2.
        Height = calculateMinHeightService.CalculateHeight(FontSize, _selectionBorderThickness, new Thickness(2));
        // FirstOrDefault gives null when the group has no items.
        _selectedString = Strings.FirstOrDefault()!;
        _valueVariableId = parameter.Variable!.Id;
    }

    public ObservableCollection<IStringGroupItem> Strings { get; }
    public int FontSize { get; }
    /// <summary>
    /// An int divided by a double gives a fractional scale: if the default size were 12, a font
    /// size of 18 gives 1.5.
    /// </summary>
    public double ArrowScale => FontSize / DefaultFontSize;
    /// <summary>
    /// Enum.GetValues sorts members by value, so this takes the DefaultFontsSizes member with the
    /// lowest value.
    /// </summary>
    private double DefaultFontSize => (int)Enum.GetValues(typeof(DefaultFontsSizes)).Cast<DefaultFontsSizes>().First();
    public bool IsArrowVisible { get; }
    public bool IsReadOnly { get; }
    /// <summary>
    /// Derived from IsSelected, which is why the IsSelected setter also raises a change for this
    /// property.
    /// </summary>
    public bool CanBeSelected => !IsReadOnly && IsSelected;
    public Color ForegroundColor { get; }
    public Color BorderColor { get; }
    /// <summary>
    /// Border thickness and padding swap roles. With a thickness of 2, edit mode gives a border of
    /// 2 and no padding; otherwise there is no border and 2 of padding on the left and right, so
    /// the horizontal space stays the same.
    /// </summary>
    public int BorderThickness => IsInEditMode ? _selectionBorderThickness : 0;
    public Thickness Padding => IsInEditMode ? new Thickness(0) : new Thickness(_selectionBorderThickness, 0, _selectionBorderThickness, 0);
    public Thickness ArrowMargin { get; }
    public Thickness TextPadding { get; }
    public Thickness TextMargin { get; }

    public IStringGroupItem SelectedString
    {
        get => _selectedString;

        set
        {
            _selectedString = value;
            OnPropertyChanged();
            if (_selectedString is not null)
            {
                // Only a user-set, non-null item sends its BindedVariableValue to the host.
                _simulationService.UpdateHostWithVariableValue(_valueVariableId, _selectedString.BindedVariableValue);
            }
        }
    }

    public double Height { get; }

    public override void UpdateValue(Guid variableId, object value)
    {
        if (variableId != _valueVariableId)
        {
            return;
        }

        // Values that cannot be represented as a uint make Convert.ToUInt32 throw.
        uint converted = Convert.ToUInt32(value);
        // If several items share the value, the first one wins.
        IStringGroupItem? current = Strings.FirstOrDefault(s => s.BindedVariableValue == converted);
        // At most one out-of-range entry is kept in the list: the previous one is removed unless
        // the incoming value matches it, before a new one may be added.
        if (_outOfRangeString != null && current != _outOfRangeString)
        {
            Strings.Remove(_outOfRangeString);
        }

        // For example, with items bound to 0, 1 and 2, a value of 7 adds and selects an
        // out-of-range item for 7. A later value of 1 removes that item and selects item 1.
        if (current == null)
        {
            // The entry carries the raw value, so a later update with the same value matches it
            // and keeps it in the list.
            _outOfRangeString = new StringGroupItem
            {
                BindedVariableValue = converted,
                StringValue = string.Format(Resources.SimulationDynamicStringOutOfRange, converted),
            };
            Strings.Add(_outOfRangeString);
            current = _outOfRangeString;
        }

        // Sets the field directly and raises the notification by hand, so the host's own value is
        // not sent back to it.
        _selectedString = current;
        OnPropertyChanged(nameof(SelectedString));
    }

    public override bool IsSelected
    {
        get => _isSelected;

        set
        {
            _isSelected = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(CanBeSelected));
        }
    }

    public bool IsInEditMode
    {
        // A read-only control never reports edit mode, whatever value was stored.
        get => !IsReadOnly && _isInEditMode;
        set
        {
            _isInEditMode = value;
            OnPropertyChanged();
            // Padding and BorderThickness depend on edit mode, so the view must re-read them.
            OnPropertyChanged(nameof(Padding));
            OnPropertyChanged(nameof(BorderThickness));
        }
    }
}
