/*
 * View model for one editing session that wraps each StringGroupItem in a row view model sharing
 * one uniqueness validator. It exposes flags and headers derived from the variable type and
 * produces the final group. On output, rows with a repeated binding value are collapsed to the
 * first one. Rows whose text fails the basic-characters check are dropped, and one default item is
 * returned if nothing remains. The constructor requires at least one input string, because it
 * selects the first row.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators;
using Jalmenex.LibraryGraphDisplay.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public sealed class StringGroupEditorViewModel : ObservableRecipient, IDynamicStringsContainer
{
    /// <summary>
    /// Static, so one validator instance is shared by every view model.
    /// </summary>
    private static BasePropertyValidator _validator = new BasicCharactersValidator();
    private StringGroupItemViewModel _selectedRow;

    public StringGroupEditorViewModel(
        IEnumerable<StringGroupItem> strings, VariableType variableType,
        IBindedVariableRangeValueValidator rangeValueValidator, string valueHeader, string nameHeader)
    {
        var uniqueValidator = new VariableValueMustBeUniqueValidator(this);
        DynamicStrings = new ObservableCollection<StringGroupItemViewModel>(
                (strings.Select(s => new StringGroupItemViewModel(s, uniqueValidator, rangeValueValidator)))
                ?? Enumerable.Empty<StringGroupItemViewModel>());
        VariableType = variableType;
        ContextMenuEnabled = variableType == VariableType.ParamType_4;
        IsValueCellReadOnly = variableType == VariableType.ParamType_1;
        // Throws when the input has no strings, so callers must pass a non-empty group.
        SelectedRow = DynamicStrings.FirstOrDefault() ?? throw new InvalidOperationException();
        ValueHeader = valueHeader;
        NameHeader = nameHeader;
    }

    public bool ContextMenuEnabled { get; }

    public bool IsValueCellReadOnly { get; }

    public VariableType VariableType { get; }

    public string ValueHeader { get; }
    
    public string NameHeader { get; }

    public ObservableCollection<StringGroupItemViewModel> DynamicStrings { get; }

    /// <summary>
    /// Distinct keeps the first row for each binding value. For example, (A,0),(B,0),(C,1) becomes
    /// (A,0),(C,1), and then text validation filters that result. The query is lazy and re-runs on
    /// each enumeration.
    /// </summary>
    public IEnumerable<StringGroupItem> StringsWithUniqueVariable
    {
        get
        {
            var result = DynamicStrings
                         .Distinct(
                             new ByBindedValueComparer()) //для значений с одинаковой переменной не выполнять валидацию,
                         .Select(vm => new StringGroupItem(vm.StringValue, vm.BindedVariableValue))
                         .Where(IsStringValueValid);

            return result.Any()
                ? result
                : new List<StringGroupItem>() {StringGroupItem.AsDefault()};
        }
    }
    
    public IEnumerable<StringGroupItemViewModel> CurrentDynamicStrings => DynamicStrings;

    public StringGroupItemViewModel SelectedRow
    {
        get => _selectedRow;
        set
        {
            _selectedRow = value;
            OnPropertyChanged(nameof(SelectedRow));
        }
    }

    /// <summary>
    /// A string counts as valid when Validate does not throw. Any change Validate makes to the
    /// local copy is discarded, so the original text is kept.
    /// </summary>
    private static bool IsStringValueValid(StringGroupItem str)
    {
        try
        {
            var test = (object) str.StringValue;
            _validator.Validate(ref test);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Treats rows as equal when their binding values match, regardless of text.
    /// </summary>
    private class ByBindedValueComparer : IEqualityComparer<StringGroupItemViewModel>
    {
        public bool Equals(StringGroupItemViewModel x, StringGroupItemViewModel y)
        {
            // ReSharper disable once PossibleNullReferenceException
            return x.BindedVariableValue == y.BindedVariableValue;
        }

        public int GetHashCode(StringGroupItemViewModel obj)
        {
            return obj.BindedVariableValue.GetHashCode();
        }
    }
}
