/*
 * View model for editing a group of strings, each bound to a variable value. It wraps the incoming
 * items in row view models that share one uniqueness validator, which points back at this object,
 * and one range validator. It exposes the rows as an observable collection with the first one
 * selected, and derives editor flags from the variable type. StringsWithUniqueVariable builds the
 * result: it keeps the first row for each bound value, drops strings that fail the character
 * validator, and falls back to a single default item when none remain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public sealed class StringGroupEditorViewModel : ObservableRecipient, IDynamicStringsContainer
{
    private StringGroupItemViewModel? _selectedRow;
    /// <summary>
    /// Shared by all instances and used only by IsStringValueValid.
    /// </summary>
    private static BasePropertyValidator _validator = new BasicCharactersValidator(null);

    public bool ContextMenuEnabled { get; }

    public bool IsValueCellReadOnly { get; }

    public VariableType VariableType { get; }

    public string ValueHeader { get; }
    
    public string NameHeader { get; }

    public ObservableCollection<StringGroupItemViewModel> DynamicStrings { get; }

    public IEnumerable<StringGroupItem> StringsWithUniqueVariable
    {
        get
        {
            // Distinct keeps the first row for each bound value. For example, rows (A,1), (B,1),
            // (C,2) give A and C; C is then dropped too if its text fails validation.
            var strings =
                DynamicStrings
                .Distinct(new ByBindedValueComparer())
                .Select(vm => new StringGroupItem(vm.StringValue, vm.BindedVariableValue))
                .Where(IsStringValueValid);

            // The query is lazy, so Any and the caller's own enumeration each run it again over
            // the current rows.
            if (!strings.Any())
            {
                var emptyStrings = new List<StringGroupItem> { StringGroupItem.AsDefault() };

                return emptyStrings;
            }

            return strings;
        }
    }

    public IEnumerable<StringGroupItemViewModel> CurrentDynamicStrings => DynamicStrings;

    public StringGroupItemViewModel SelectedRow
    {
        get => _selectedRow!;
        set
        {
            _selectedRow = value;
            
            OnPropertyChanged(nameof(SelectedRow));
        }
    }

    public StringGroupEditorViewModel(IEnumerable<StringGroupItem> strings, VariableType variableType, IBindedVariableRangeValueValidator rangeValueValidator, string valueHeader, string nameHeader)
    {
        // Every row receives this same validator instance, which is handed this view model itself.
        var uniqueVariableValidator = new VariableValueMustBeUniqueValidator(this);

        var viewModels = (
            strings.Select(s => new StringGroupItemViewModel(s, uniqueVariableValidator, rangeValueValidator)) ??
            Enumerable.Empty<StringGroupItemViewModel>()).ToList();

        DynamicStrings = new ObservableCollection<StringGroupItemViewModel>(viewModels);
        VariableType = variableType;
        // The context menu is offered only for hardware-button variables, and the value cell is
        // read-only only for labels.
        ContextMenuEnabled = variableType == VariableType.HardwareButton;
        IsValueCellReadOnly = variableType == VariableType.Label;

        // An empty input collection throws here, so callers must pass at least one item.
        SelectedRow = DynamicStrings.FirstOrDefault() ?? throw new InvalidOperationException();
        ValueHeader = valueHeader;
        NameHeader = nameHeader;
    }

    /// <summary>
    /// Any exception thrown by the shared validator marks the string invalid; no other check is
    /// made.
    /// </summary>
    private static bool IsStringValueValid(StringGroupItem str)
    {
        try
        {
            object value = str.StringValue;

            _validator.Validate(ref value, null);

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Compares rows only by bound variable value, and takes hash codes from the same value, so
    /// Distinct groups them consistently.
    /// </summary>
    private class ByBindedValueComparer : IEqualityComparer<StringGroupItemViewModel>
    {
        public bool Equals(StringGroupItemViewModel? x, StringGroupItemViewModel? y) => x!.BindedVariableValue == y!.BindedVariableValue;

        public int GetHashCode(StringGroupItemViewModel obj) => obj.BindedVariableValue.GetHashCode();
    }
}
