/*
 * Backs the transitions dialog for one screen. It loads the screen's variable transitions from the
 * repository as TransitionViewModel rows, resolving each target id to a screen name, and then
 * appends one blank row for new input. ScreensForTransition supplies the candidate target names.
 * The add and delete commands edit the Transitions collection. ApplyChangesCommand does nothing
 * itself but is enabled only while every row's Error is empty.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor
{
    internal class TransitionsEditorViewModel : ObservableRecipient
    {
        private TransitionViewModel? _selectedTransition;
        private readonly IVariableSelector _variableSelector;

        public TransitionsEditorViewModel(string screenTitle, Guid screenId, IEnumerable<string> screens,
            IVariableSelector variableSelector, IReadOnlyTransitionRepository transitionRepository,
            IVisualizationRoot visualizationRoot)
        {
            Title = string.Format(Resources.TransitionsEditorTitle, screenTitle);
            var vms =
                transitionRepository.GetTransitionsForScreen(screenId)
                    .OfType<ITransitionByVariable>()
                    .Select(t => new TransitionViewModel(variableSelector,
                        visualizationRoot.GetScreenNameById(t.Target.Id), t.Variable));
            // The trailing blank row has no screen and the sentinel variable, so it carries no
            // error and is dropped by ToModel if left unfilled.
            Transitions = new ObservableCollection<TransitionViewModel>(vms) { new(variableSelector) };
            ScreensForTransition = new ObservableCollection<string>(screens);
            _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
            AddNewTransitionCommand = new RelayCommand(AddNewEmptyTransition);
            DeleteCurrentTransitionCommand = new RelayCommand(DeleteCurrentTransition, CanDeleteTransition);
            // The action is empty; the command exists to expose CanApplyChanges as an enabled
            // state.
            ApplyChangesCommand = new RelayCommand(() => { }, CanApplyChanges);
        }

        public string Title { get; }

        public ObservableCollection<TransitionViewModel> Transitions { get; }

        public TransitionViewModel? SelectedTransition
        {
            get => _selectedTransition;
            set
            {
                _selectedTransition = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<string> ScreensForTransition { get; }

        public ICommand DeleteCurrentTransitionCommand { get; }

        public ICommand ApplyChangesCommand { get; }

        public ICommand AddNewTransitionCommand { get; }

        private void AddNewEmptyTransition()
        {
            Transitions.Add(new TransitionViewModel(_variableSelector));
        }

        /// <summary>
        /// After the selected row is removed, an emptied collection gets a fresh blank row, so the
        /// dialog keeps a row to edit.
        /// </summary>
        private void DeleteCurrentTransition()
        {
            if (SelectedTransition != null)
            {
                Transitions.Remove(SelectedTransition);
            }
            if (Transitions.Count == 0)
            {
                Transitions.Add(new TransitionViewModel(_variableSelector));
            }
        }

        private bool CanApplyChanges()
        {
            // Example: a row with a screen chosen but no variable has the no-variable Error, so
            // the command stays disabled until a variable is picked or the screen is cleared.
            return Transitions.All(t => String.IsNullOrEmpty(t.Error));
        }

        private bool CanDeleteTransition()
        {
            // Deletion is allowed when a row is selected and more than one row exists, or when the
            // first row has a screen or a real variable. Indexing Transitions[0] requires the
            // collection to be non-empty.
            return (SelectedTransition != null && Transitions.Count > 1) ||
                   (Transitions[0].Screen != null || Transitions[0].Variable != EmptyVariable.Instance);
        }
    }
}
