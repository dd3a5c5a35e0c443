/*
 * Holds one row of the transitions editor, pairing a target screen name with the variable that
 * triggers the transition. Error is recomputed whenever Screen or Variable is set. A non-empty
 * screen paired with the empty-variable sentinel yields the no-variable message. The indexer
 * reports that text for the Variable column, so bindings that use IDataErrorInfo flag the row.
 * SelectVariableCommand opens the injected selector limited to analog variables and writes the
 * result back through Variable, which reruns the check.
 */
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor
{
    public class TransitionViewModel : ObservableRecipient, IDataErrorInfo
    {
        private string? _screen;
        /// <summary>
        /// EmptyVariable.Instance serves as the "no variable" value instead of null; the
        /// selector-only constructor assigns it, and the setters and ToModel compare against it.
        /// </summary>
        private IVariable? _variable;
        private readonly IVariableSelector _selector;

        /// <summary>
        /// Used for existing transitions. It chains to the selector-only constructor first, so
        /// _variable is set to the sentinel and then overwritten. Error keeps its initial empty
        /// string because the fields are assigned directly rather than through the setters.
        /// </summary>
        public TransitionViewModel(IVariableSelector selector, string screen, IVariable variable) : this(selector)
        {
            _screen = screen ?? throw new ArgumentNullException(nameof(screen));
            _variable = variable ?? throw new ArgumentNullException(nameof(variable));
        }

        /// <summary>
        /// Starts empty, so a freshly built row counts as valid until one of the setters runs.
        /// </summary>
        public string? Error { get; private set; } = "";

        public TransitionViewModel(IVariableSelector selector)
        {
            _selector = selector ?? throw new ArgumentNullException(nameof(selector));
            SelectVariableCommand = new RelayCommand(SelectVariable);
            _variable = EmptyVariable.Instance;
        }

        public string? Screen
        {
            get => _screen;
            set
            {
                _screen = value;
                // Example: while Variable is still the sentinel, setting Screen to a name gives
                // the no-variable message, and setting it to null or empty clears Error. Variable
                // is raised too, so its binding re-reads the indexer.
                Error = _variable == EmptyVariable.Instance && !String.IsNullOrEmpty(value) ? Resources.TransitionsEditorNoVariableError : string.Empty;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Variable));
            }
        }

        public IVariable? Variable
        {
            get => _variable;
            set
            {
                _variable = value;
                Error = value == EmptyVariable.Instance && !String.IsNullOrEmpty(Screen) ? Resources.TransitionsEditorNoVariableError : string.Empty; 
                OnPropertyChanged();
            }
        }

        public ICommand SelectVariableCommand { get; }

        /// <summary>
        /// Only the Variable column carries an error; every other column name returns an empty
        /// string, meaning no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return columnName switch
                {
                    nameof(Variable) => Error!,
                    _ => String.Empty
                };
            }
        }

        private void SelectVariable()
        {
            var variableType = new List<VariableType>{ VariableType.Analog };
            var res = _selector.SelectVariable(variableType, Variable);
            // A null or empty result from the selector puts the sentinel back, which leaves the
            // row with the no-variable error if a screen is set.
            Variable = res is not null && res.IsEmpty == false ? res : EmptyVariable.Instance;
        }
    }
}
