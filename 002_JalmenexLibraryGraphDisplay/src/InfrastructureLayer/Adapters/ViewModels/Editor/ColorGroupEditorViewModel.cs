/*
 * Edits a group of color rows, each binding a color to a uint value that must be unique within the
 * group. Every row shares one validator, and that validator asks this object through IsValueTaken
 * whether another row already holds a value. When a row's value text changes, the changed row is
 * checked first and then every other row, so a clash that appears or disappears shows on every
 * row. Removing rows also rechecks all of them. HasAnyWarning is announced again when rows are
 * added or removed and when any row's HasError changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class ColorGroupEditorViewModel : ObservableRecipient, IColorGroupValuesProvider
{
    private DynamicColorViewModel _selectedRow;
    private readonly UniqueUintVariableValueValidator _valueValidator;

    public ObservableCollection<DynamicColorViewModel> Colors { get; }

    public string ValueHeader { get; }

    public string NameHeader { get; }

    public bool HasAnyWarning => Colors.Any(item => item.HasError);

    public ColorGroupEditorViewModel(
        IEnumerable<DynamicColor> colors,
        string valueHeader,
        string nameHeader)
    {
        // One validator instance is shared by every row, and it reads the current rows back
        // through this object.
        _valueValidator = new UniqueUintVariableValueValidator(this);

        var colorsList = colors ?? Enumerable.Empty<DynamicColor>();
        var defaultColor = DynamicColor.AsDefault();

        Colors = new ObservableCollection<DynamicColorViewModel>(
            colorsList.Select(c => CreateRow(c.Color, c.BoundVariableValue.ToString())));

        // Null or empty input still yields one default row, so SelectedRow can take the first row
        // and the group never starts empty.
        if (Colors.Count == 0)
        {
            Colors.Add(CreateRow(defaultColor.Color, defaultColor.BoundVariableValue.ToString()));
        }

        this.ValueHeader = valueHeader;
        this.NameHeader = nameHeader;
        _selectedRow = Colors.First();

        // Rows passed to the collection constructor raise no CollectionChanged, so the loop below
        // attaches their handlers instead.
        Colors.CollectionChanged += OnColorsCollectionChanged;
        foreach (var row in Colors)
        {
            row.PropertyChanged += OnRowPropertyChanged;
        }

        // This first pass flags any duplicate values that came in with the input.
        RevalidateAll();
    }

    public DynamicColorViewModel SelectedRow
    {
        get => _selectedRow;
        set
        {
            _selectedRow = value;
            OnPropertyChanged(nameof(SelectedRow));
        }
    }

    /// <summary>
    /// At least one row must always remain.
    /// </summary>
    public bool CanRemoveRow => Colors.Count > 1;

    internal DynamicColorViewModel CreateRow(long color, string boundVariableValue)
    {
        return new DynamicColorViewModel(_valueValidator, color, boundVariableValue);
    }

    /// <summary>
    /// Returns the smallest uint that is not any row's last valid value; for rows holding 0, 1 and
    /// 3 the loop stops at 2.
    /// </summary>
    internal string GetNextFreeValue()
    {
        var usedValues = Colors
            .Select(row => row.LastValidValue)
            .ToHashSet();

        uint candidate = 0;
        while (usedValues.Contains(candidate))
        {
            candidate++;
        }

        return candidate.ToString();
    }

    /// <summary>
    /// A row's own last valid value counts as taken only when another row also holds it. A row with an error still holds its
    /// value only while its current text is not a uint or equals a valid row's value.
    /// </summary>
    bool IColorGroupValuesProvider.IsValueTaken(uint value, uint selfLastValidValue)
    {
        // Example: row A holds 3 with no error, and IsValueTaken(3, 5) is asked; A counts and no
        // other row holds 3, so 1 > 0 means taken, while IsValueTaken(3, 3) gives 1 > 1, not
        // taken.
        var holders = Colors.Count(row =>
                   row.LastValidValue == value
                   && (!row.HasError || IsDuplicateWithValidRow(row)));
        return holders > (value == selfLastValidValue ? 1 : 0);
    }

    private bool IsDuplicateWithValidRow(DynamicColorViewModel row)
    {
        // Text that is not a uint leaves the row on its last valid value, so that value still
        // counts as held.
        if (!uint.TryParse(row.BoundVariableValue, out var currentValue))
        {
            return true;
        }

        return Colors.Any(other =>
            !other.HasError
            && other.LastValidValue == currentValue);
    }

    private void OnColorsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.NewItems is not null)
        {
            foreach (var row in e.NewItems.OfType<DynamicColorViewModel>())
            {
                row.PropertyChanged += OnRowPropertyChanged;
            }
        }

        if (e.OldItems is not null)
        {
            foreach (var row in e.OldItems.OfType<DynamicColorViewModel>())
            {
                row.PropertyChanged -= OnRowPropertyChanged;
            }

            // A removal can free a value that other rows were clashing with, so every row is
            // rechecked; added rows are only subscribed.
            RevalidateAll();
        }

        OnPropertyChanged(nameof(HasAnyWarning));
    }

    private void OnRowPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(DynamicColorViewModel.BoundVariableValue):
            {
                var changedRow = sender as DynamicColorViewModel;
                if (changedRow is null)
                {
                    break;
                }

                // The changed row is checked first so its LastValidValue is current before the
                // other rows test their values against it.
                changedRow.Revalidate();

                foreach (var row in Colors.Where(item => !ReferenceEquals(item, changedRow)))
                {
                    row.Revalidate();
                }

                break;
            }
            case nameof(DynamicColorViewModel.HasError):
                OnPropertyChanged(nameof(HasAnyWarning));
                break;
        }
    }

    private void RevalidateAll()
    {
        foreach (var row in Colors)
        {
            row.Revalidate();
        }
    }
}
