/*
 * Edits an ordered list of parameter rows for a dialog, capping the list at 32 rows and exposing
 * add, delete and duplicate commands whose enabled state and tooltips follow the current selection
 * and row count. Every row in the list is subscribed to two events. ArrayWasSelected turns a
 * multi-variable pick into extra rows, and ValidationStateChanged re-raises IsValid. Each path
 * that inserts or removes a row attaches or detaches these handlers itself, and CleanSubscriptions
 * detaches them from every remaining row. After any change to selection or count,
 * NotifyCommandStatusChanged runs so commands and tooltips refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    internal sealed class ParameterCollectionEditorViewModel : ObservableRecipient
    {
        /// <summary>
        /// Upper bound shared by the add and duplicate checks, the tooltips and the array fan-out
        /// in OnArrayWasSelected.
        /// </summary>
        private const int MaxParametersCount = 32;

        private ParameterViewModel? _selectedElement;
        private readonly IVariableSelector _variableSelector;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly CharactersCountValidator _charactersCountValidator;
        private readonly IBindedVariableRangeValueValidator _variableRangeValidator;

        public ParameterCollectionEditorViewModel(IEnumerable<ParameterViewModel> parameterViewModels, IVariableSelector variableSelector, IDialogMessageService dialogMessageService,
            CharactersCountValidator charactersCountValidator, IBindedVariableRangeValueValidator variableRangeValidator, bool canEditMeasuringUnits)
        {
            _variableSelector = variableSelector;
            _dialogMessageService = dialogMessageService;
            _charactersCountValidator = charactersCountValidator;
            CanEditMeasuringUnits = canEditMeasuringUnits;
            _variableRangeValidator = variableRangeValidator;
            // Copying into an ObservableCollection means later inserts and removals notify the
            // bound view.
            Parameters = new ObservableCollection<ParameterViewModel>(parameterViewModels);

            // Handlers are attached here only for the initial rows; rows created later are
            // subscribed at the point where they are inserted.
            foreach (var item in Parameters)
            {
                item.ArrayWasSelected += OnArrayWasSelected;
                item.ValidationStateChanged += OnValidationStateChanged;
            }

            AddNewParameterCommand = new RelayCommand(AddNewParameter, CanAddParameter);
            DeleteSelectedParameterCommand = new RelayCommand(DeleteSelectedParameter, CanDeleteVariable);
            DuplicateSelectedParameterCommand = new RelayCommand(DuplicateSelectedParameter, CanDuplicateParameter);
        }

        public bool CanEditMeasuringUnits { get; set; }
        public ObservableCollection<ParameterViewModel> Parameters { get; set; }

        public ParameterViewModel? SelectedParameter
        {
            get => _selectedElement;
            set
            {
                // The setter has no equality check, so assigning the same row still raises change
                // notifications; it then refreshes commands because delete and duplicate depend on
                // having a selection.
                _selectedElement = value;
                this.OnPropertyChanged(nameof(SelectedParameter));
                NotifyCommandStatusChanged();
            }
        }

        public RelayCommand AddNewParameterCommand { get; }
        public RelayCommand DeleteSelectedParameterCommand { get; }
        public RelayCommand DuplicateSelectedParameterCommand { get; }

        public string AddNewParameterTooltip
        {
            get
            {
                // Mirrors the CanAddParameter condition, so the tooltip explains why the add
                // command is disabled.
                if (!CanAddParameter())
                {
                    return string.Format(Resources.ParametersCountLimitIsReached, MaxParametersCount);
                }
                return Resources.AddNewParameter;
            }
        }

        public string DuplicateParameterTooltip
        {
            get
            {
                // A missing selection is reported before the count limit, matching the order of
                // checks in CanDuplicateParameter.
                if (!IsParameterSelected())
                {
                    return Resources.ParameterIsNotSelectedForDuplication;
                }
                else if (!CanAddParameter())
                {
                    return string.Format(Resources.ParametersCountLimitIsReached, MaxParametersCount);
                }
                return Resources.DuplicateSelectedParameter;
            }
        }

        public string DeleteParameterTooltip
        {
            get
            {
                // A missing selection is reported before the last-row rule, matching the order of
                // checks in CanDeleteVariable.
                if (!IsParameterSelected())
                {
                    return Resources.ParameterIsNotSelectedForDelete;
                }
                else if (!IsNotSingleParameterInCollection())
                {
                    return Resources.CannotDeleteLastSingleParameter;
                }
                return Resources.DeleteSelectedParameter;
            }
        }

        private void AddNewParameter()
        {
            // The name is the localized parameter text followed by the lowest free positive
            // number; with "Parameter1" and "Parameter3" present, the new row gets suffix 2.
            var parameterId = GetFreeParameterNameIndex(Resources.Parameter);
            // A new row starts blank, with EmptyVariable for both the value and visibility
            // variables, no display format and no strings.
            var parameterViewModel = new ParameterViewModel($"{Resources.Parameter}{parameterId}", string.Empty, string.Empty, string.Empty, EmptyVariable.Instance, EmptyVariable.Instance,
                ParameterDisplayFormat.None, Enumerable.Empty<Models.StringGroupItem>(), _variableSelector, _charactersCountValidator, _variableRangeValidator, _dialogMessageService);
            Parameters.Add(parameterViewModel);
            parameterViewModel.ArrayWasSelected += OnArrayWasSelected;
            parameterViewModel.ValidationStateChanged += OnValidationStateChanged;
            NotifyCommandStatusChanged();
        }

        private int GetFreeParameterNameIndex(string parameterName)
        {
            // Keeps only names that start with the prefix and whose remaining text parses to a
            // positive integer. For prefix "Temp " and names "Temp 1", "Temp 2" and "Temp x", the
            // set is {1, 2}.
            var namesWithIndex = Parameters.Select(item => item.Name)
                .Where(item => item.StartsWith(parameterName))
                .Select(item => item.Substring(parameterName.Length, item.Length - parameterName.Length))
                .Select(item => int.TryParse(item, out var index) ? index : -1)
                .Where(item => item > 0)
                .ToHashSet();

            // Returns the smallest positive integer not in the set; for {1, 2} that is 3. The loop
            // ends because the set is finite.
            int result = 1;
            while (true)
            {
                if (namesWithIndex.Contains(result) == false)
                {
                    break;
                }
                result++;
            }

            return result;
        }

        private void DeleteSelectedParameter()
        {
            if (SelectedParameter == null)
            {
                return;
            }

            // The index is taken before removal so the row that slides into the same slot can be
            // selected afterwards.
            var index = Parameters.IndexOf(SelectedParameter);
            // Handlers are detached first so the removed row can no longer drive this editor.
            SelectedParameter.ArrayWasSelected -= OnArrayWasSelected;
            SelectedParameter.ValidationStateChanged -= OnValidationStateChanged;
            Parameters.Remove(SelectedParameter);

            // An empty list clears the selection, removing the last row selects the new last row,
            // and otherwise the next row is selected. For example, with three rows, deleting index
            // 2 leaves Count 2, which equals the index, so index 1 is selected.
            if (!Parameters.Any())
            {
                SelectedParameter = null;
            }
            else if (index == Parameters.Count)
            {
                SelectedParameter = Parameters[index - 1];
            }
            else
            {
                SelectedParameter = Parameters[index];
            }

            NotifyCommandStatusChanged();
            // Removing an invalid row can make the whole list valid, so IsValid is re-raised.
            this.OnPropertyChanged(nameof(IsValid));
        }

        private void DuplicateSelectedParameter()
        {
            if (SelectedParameter == null)
            {
                return;
            }

            var originalParameterRowIndex = Parameters.IndexOf(SelectedParameter);
            // The trailing space makes copies of "Temp" read "Temp 1", "Temp 2" and so on.
            string baseParameterName = SelectedParameter.Name + " ";
            var parameterIndex = GetFreeParameterNameIndex(baseParameterName);
            var newName = $"{baseParameterName}{parameterIndex}";

            var duplicatedParameterRowIndex = GetDuplicatedParameterRowIndex(baseParameterName, parameterIndex, originalParameterRowIndex);

            // The copy takes the original's Variable and VisibilityVariable objects and the
            // strings from its string group editor, and gets a fresh name.
            var duplicateParameter = new ParameterViewModel(newName, SelectedParameter.MeasuringUnit, SelectedParameter.CharactersCount, SelectedParameter.DecimalPlaces, SelectedParameter.Variable,
                SelectedParameter.VisibilityVariable, SelectedParameter.DisplayFormat, SelectedParameter.StringGroup.StringGroupEditorViewModel.StringsWithUniqueVariable, _variableSelector,
                _charactersCountValidator, _variableRangeValidator, _dialogMessageService);
            Parameters.Insert(duplicatedParameterRowIndex, duplicateParameter);

            duplicateParameter.ArrayWasSelected += OnArrayWasSelected;
            duplicateParameter.ValidationStateChanged += OnValidationStateChanged;

            // The selection stays on the original row; only the commands and tooltips are
            // refreshed.
            NotifyCommandStatusChanged();
        }

        /// <summary>
        /// Looks below the original for the row named prefix plus parameterIndex minus one and
        /// places the copy right after it, so copies line up in numeric order. Example: "Temp" at
        /// row 0 and "Temp 1" at row 1; the next copy gets index 2, matches row 1 and is inserted
        /// at row 2. Without a match, the copy goes directly below the original.
        /// </summary>
        private int GetDuplicatedParameterRowIndex(string parameterName, int parameterIndex, int originalParameterRowIndex)
        {
            for (int i = originalParameterRowIndex + 1; i < Parameters.Count; i++)
            {
                var parameter = Parameters[i];
                if (parameter.Name.StartsWith(parameterName))
                {
                    var isIntegerParsed = int.TryParse(parameter.Name.Substring(parameterName.Length, parameter.Name.Length - parameterName.Length), out var currentIndex);
                    if (isIntegerParsed && (parameterIndex == currentIndex + 1))
                    {
                        return i + 1;
                    }
                }
            }

            return originalParameterRowIndex + 1;
        }

        /// <summary>
        /// Each command re-queries its can-execute method, and each tooltip is re-raised because
        /// all three read the same selection and count.
        /// </summary>
        private void NotifyCommandStatusChanged()
        {
            DeleteSelectedParameterCommand.NotifyCanExecuteChanged();
            AddNewParameterCommand.NotifyCanExecuteChanged();
            DuplicateSelectedParameterCommand.NotifyCanExecuteChanged();

            this.OnPropertyChanged(nameof(AddNewParameterTooltip));
            this.OnPropertyChanged(nameof(DuplicateParameterTooltip));
            this.OnPropertyChanged(nameof(DeleteParameterTooltip));
        }

        private bool IsParameterSelected()
        {
            return (SelectedParameter != null);
        }

        private bool CanDeleteVariable()
        {
            // Requiring at least two rows means the delete command can never empty the list.
            return IsParameterSelected()
                && IsNotSingleParameterInCollection();
        }

        private bool IsNotSingleParameterInCollection()
        {
            return Parameters.Count > 1;
        }

        private bool CanAddParameter()
        {
            return Parameters.Count < MaxParametersCount;
        }

        private bool CanDuplicateParameter()
        {
            return IsParameterSelected()
                && CanAddParameter();
        }

        private void OnArrayWasSelected(object? sender, MultipleVariablesSelectedEventArgs e)
        {
            // The sender's row takes the first variable, so only the remaining variables add rows.
            bool CanNotAddAllElements()
            {
                // Example: with 30 rows and 4 variables, 30 + 4 - 1 = 33 exceeds 32, so the
                // warning is shown.
                return (Parameters.Count + e.Variables.Count - 1) > MaxParametersCount;
            }

            // The dialog appears only when the cap would be exceeded. Any answer other than OK
            // abandons the whole selection, including the sender's own variable.
            if (CanNotAddAllElements()
                && _dialogMessageService.Show(Resources.CanNotAddAllArrayElements, Resources.JalmenexLogicTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning) != MessageBoxResult.OK)
            {
                return;
            }

            // The sender's position in the list anchors where the extra rows are inserted.
            if (sender is not ParameterViewModel senderParameter)
            {
                throw new InvalidOperationException();
            }
            var indexOfParameter = Parameters.IndexOf(senderParameter);

            senderParameter.Variable = e.Variables[0];
            // After OK, the loop stops at the cap. Continuing the example above, i=1 and i=2 bring
            // the list to 32 rows and the fourth variable is dropped.
            for (int i = 1; i < e.Variables.Count && Parameters.Count < MaxParametersCount; i++)
            {
                // Extra rows copy the sender's name, units, formats, visibility variable and
                // strings, and differ only in their variable.
                var multipleParameter = new ParameterViewModel(senderParameter.Name, senderParameter.MeasuringUnit, senderParameter.CharactersCount, senderParameter.DecimalPlaces,
                    e.Variables[i], senderParameter.VisibilityVariable, senderParameter.DisplayFormat, senderParameter.StringGroup.StringGroupEditorViewModel.StringsWithUniqueVariable,
                    _variableSelector, _charactersCountValidator, _variableRangeValidator, _dialogMessageService);

                multipleParameter.ArrayWasSelected += OnArrayWasSelected;
                multipleParameter.ValidationStateChanged += OnValidationStateChanged;
                // Inserting at the sender's index plus i keeps the new rows in variable order
                // directly below the sender.
                Parameters.Insert(indexOfParameter + i, multipleParameter);
            }

            NotifyCommandStatusChanged();
        }

        private void OnValidationStateChanged(object? sender, EventArgs e)
        {
            // Any row's validation change can flip the aggregate result, so the bound IsValid is
            // refreshed.
            this.OnPropertyChanged(nameof(IsValid));
        }

        public void CleanSubscriptions()
        {
            // Only handlers are detached; the rows stay in Parameters.
            foreach (var item in Parameters)
            {
                item.ArrayWasSelected -= OnArrayWasSelected;
                item.ValidationStateChanged -= OnValidationStateChanged;
            }
        }

        public bool IsValid
        {
            // An empty list counts as valid. Only the characters-count and decimal-places flags of
            // each row are checked.
            get => Parameters.All(item => item != null && item.IsCharactersCountValid && item.IsDecimalPlacesValid);
        }
    }
}
