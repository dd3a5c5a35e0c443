/*
 * Command logic for the string-group editor: it adds and removes rows in the view model's
 * DynamicStrings collection, keeps a row selected, and enforces the row limit. When one row's
 * binding value changes, it refreshes every other row's duplicate-value message. Adding is allowed
 * only when the variable type is ParamType_4. Removing also requires that at least two rows exist,
 * so the collection never becomes empty through the commands. New rows get the lowest unused
 * binding value and the shared validators before they are inserted.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public class StringGroupEditorPresenter : ObservableRecipient
{
    private readonly IBindedVariableRangeValueValidator _variableRangeValueValidator;
    private readonly IDialogMessageService _dialogMessageService;
    private StringGroupEditorViewModel _stringGroupEditorViewModel;
    private readonly int _maxStrings;

    public StringGroupEditorViewModel StringGroupEditorViewModel
    {
        get => _stringGroupEditorViewModel;
        set
        {
            _stringGroupEditorViewModel = value;
            OnPropertyChanged(nameof(StringGroupEditorViewModel));
        }
    }

    public ICommand AddRowBelowCommand { get; }
    public ICommand RemoveRowCommand { get; }

    public StringGroupEditorPresenter(StringGroupEditorViewModel stringGroupEditorViewModel,
        IDialogMessageService dialogMessageService, int maxStrings, IBindedVariableRangeValueValidator rangeValueValidator)
    {
        _dialogMessageService = dialogMessageService;
        _stringGroupEditorViewModel = stringGroupEditorViewModel;
        // Only rows that exist at construction time are subscribed here.
        _stringGroupEditorViewModel.DynamicStrings.ForEach(vm => vm.PropertyChanged += OnDynamicStringPropertyChanged);
        _maxStrings = maxStrings;
        _variableRangeValueValidator = rangeValueValidator;

        // The command's CanExecute is the variable-type check alone, so the row-limit check
        // happens inside AddRowBelow and shows a warning instead of disabling the command.
        AddRowBelowCommand = new RelayCommand(AddRowBelow, IsProperVariableType);
        RemoveRowCommand = new RelayCommand(RemoveRow, CanRemoveRow);
    }

    /// <summary>
    /// After removal, the row now at the same index (the old next row) is selected, or the new last
    /// row if the removed one was last. For example, removing c from [a,b,c] selects b, while
    /// removing b selects c.
    /// </summary>
    public void RemoveRow()
    {
        var selectedItemIndex =
            _stringGroupEditorViewModel.DynamicStrings.IndexOf(_stringGroupEditorViewModel.SelectedRow);
        if (selectedItemIndex < 0)
        {
            return;
        }
        _stringGroupEditorViewModel.DynamicStrings.Remove(_stringGroupEditorViewModel.SelectedRow);
        _stringGroupEditorViewModel.SelectedRow = selectedItemIndex < _stringGroupEditorViewModel.DynamicStrings.Count
            ? _stringGroupEditorViewModel.DynamicStrings[selectedItemIndex]
            : _stringGroupEditorViewModel.DynamicStrings.LastOrDefault() ?? throw new InvalidOperationException();
    }

    public bool CanRemoveRow()
    {
        return IsProperVariableType() && _stringGroupEditorViewModel.DynamicStrings.Count > 1;
    }

    public void AddRow()
    {
        if (IsProperVariableType())
        {
            AddRowBelow();
        }
    }

    /// <summary>
    /// Inserts directly below the selected row. If nothing is selected, IndexOf gives -1, so the
    /// new row goes to position 0.
    /// </summary>
    private void AddRowBelow()
    {
        if (!CanAddRow())
        {
            _dialogMessageService.Show(string.Format(Resources.StringsCountCantBeMoreThan, _maxStrings),
                Resources.AddingNewStringError, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }

        var newDynamicText = new StringGroupItemViewModel();
        // Validators must be assigned before the binding value, because the BindedVariableValue
        // setter calls RangeValueValidator.
        InitializeNewDynamicString(newDynamicText);

        var selectedItemIndex = _stringGroupEditorViewModel.DynamicStrings.IndexOf(_stringGroupEditorViewModel.SelectedRow);
        var newTextIndex = ++selectedItemIndex;
        _stringGroupEditorViewModel.DynamicStrings.Insert(newTextIndex, newDynamicText);
        _stringGroupEditorViewModel.SelectedRow = newDynamicText;
    }

    /// <summary>
    /// Reassigning each other row's value to itself raises PropertyChanged without changing data.
    /// This makes bindings re-read Error, so a duplicate message appears or clears on rows the user
    /// did not edit. Each reassignment also re-runs that row's range validator.
    /// </summary>
    private void OnDynamicStringPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        var stringChanged = e.PropertyName == nameof(StringGroupItemViewModel.BindedVariableValue);
        if (!stringChanged)
        {
            return;
        }

        //проверка уникальности для других строк при изменении одной.
        foreach (var dynamicStr in _stringGroupEditorViewModel.DynamicStrings)
        {
            if (dynamicStr == sender)
            {
                continue;
            }
            //Отписывается, так как сеттер попытается опять обновить Strings вызвав OnPropertyChanged и будет бесконечный цикл.
            dynamicStr.PropertyChanged -= OnDynamicStringPropertyChanged; 
            // обновит данные в Strings, так как сеттер уже обновил свойство, выбросил события и перерисовал.
            //У ошибки перерисуется сообщение если оно уже изменилось.
            dynamicStr.BindedVariableValue = dynamicStr.BindedVariableValue;
            dynamicStr.PropertyChanged += OnDynamicStringPropertyChanged;
        }
    }

    private void InitializeNewDynamicString(StringGroupItemViewModel dynamicStringViewModel)
    {
        dynamicStringViewModel.UniqueValueValidator = new VariableValueMustBeUniqueValidator(StringGroupEditorViewModel);
        dynamicStringViewModel.RangeValueValidator = _variableRangeValueValidator;
        dynamicStringViewModel.StringValue = string.Empty;
        // Picks the smallest non-negative int not already used. For example, with existing values
        // 0, 1 and 3 the new row gets 2.
        dynamicStringViewModel.BindedVariableValue = (uint) Enumerable.Range(0, int.MaxValue)
                                                                     .Except(StringGroupEditorViewModel.DynamicStrings
                                                                         .Select(s => (int) s.BindedVariableValue))
                                                                     .First();
    }

    /// <summary>
    /// ParamType_4 is the only variable type for which rows may be added or removed. The same check
    /// gates ContextMenuEnabled in the view model.
    /// </summary>
    private bool IsProperVariableType()
    {
        return StringGroupEditorViewModel.VariableType == VariableType.ParamType_4;
    }

    /// <summary>
    /// A strict comparison, so with a limit of 32 the 33rd add is refused and a warning shows the
    /// limit.
    /// </summary>
    private bool CanAddRow()
    {
        return _stringGroupEditorViewModel.DynamicStrings.Count < _maxStrings;
    }
}
