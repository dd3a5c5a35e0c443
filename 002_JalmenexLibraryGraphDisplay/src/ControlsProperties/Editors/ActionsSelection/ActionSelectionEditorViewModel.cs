/*
 * Backs a modal dialog that sets what a control event does: an optional switch to another screen
 * and an optional action on a boolean variable. The constructor fills the screen and action lists
 * and then loads an existing group; commands pick or clear the variable and clear the screen.
 * Reading ActionGroup turns the current choices into a new group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ActionsSelection
{
    public class ActionSelectionEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Pairs an ActionType with localized text for the list; ToString throws ArgumentException
        /// for any other type, Screen included.
        /// </summary>
        public class ActionTypeViewModel
        {
            public ActionTypeViewModel(ActionType action)
            {
                Action = action;
            }

            public ActionType Action { get; private set; }

            public override string ToString()
            {
                switch (Action)
                {
                    case ActionType.VariableInvert:
                        return Properties.Resources.InvertValue;
                    case ActionType.VariableSetTrue:
                        return Properties.Resources.SetToTrue;
                    case ActionType.VariableSetFalse:
                        return Properties.Resources.SetToFalse;
                    case ActionType.HoldTrueWhenActive:
                        return Properties.Resources.KeepTrueWhenActive;
                    default:
                        throw new ArgumentException(Action.ToString());
                }
            }

        }

        /// <summary>
        /// Target screens; lookups by name and by id both take the first match.
        /// </summary>
        private readonly IEnumerable<IScreenTreeNodeModel> _screens;
        /// <summary>
        /// Source of any transition; only ActionGroup reads it, and it dereferences it whenever a
        /// target screen is selected.
        /// </summary>
        private readonly IScreenTreeNodeModel _currentScreen;
        private readonly IVariableSelector _variableSelector;
        private string _selectedVariableTitle;
        private IVariable _selectedVariable;
        private IScreenTreeNodeModel _selectedScreen;

        internal ActionSelectionEditorViewModel(string currentProperty,
            IEnumerable<IScreenTreeNodeModel> screens,
            IScreenTreeNodeModel currentScreen,
            IVariableSelector variableSelector, ActionGroup actionGroup = null)
        {
            Title = Properties.Resources.ActionOnEvent + ": " + currentProperty;
            _screens = screens ?? throw new ArgumentNullException("screens");
            _currentScreen = currentScreen;
            _variableSelector = variableSelector ?? throw new ArgumentNullException("variableSelector");
            SelectVariableCommand = new RelayCommand(SelectVariable);
            ClearSelectedScreenCommand = new RelayCommand(ClearSelectedScreen);
            ClearSelectedVariableCommand = new RelayCommand(ClearSelectedVariable);
            // Index 0 holds the not-selected placeholder, which is also shown when no screen is
            // chosen.
            Screens = new ObservableCollection<string>(_screens.Select(s => s.FullName));
            Screens.Insert(0, Properties.Resources.NotSelectedMasculine);
            // HoldTrueWhenActive comes first, so it is the default that SelectVariable applies
            // when no action is chosen.
            Actions = new ObservableCollection<ActionTypeViewModel>
                          {
                              new ActionTypeViewModel(ActionType.HoldTrueWhenActive),
                              new ActionTypeViewModel(ActionType.VariableSetFalse),
                              new ActionTypeViewModel(ActionType.VariableSetTrue),
                              new ActionTypeViewModel(ActionType.VariableInvert)
                          };
            // Runs last because loading the group looks up the stored action type in Actions.
            InitializeWithGroup(actionGroup);
        }

        /// <summary>
        /// Restores only the first Screen action and the first non-screen action, writing fields
        /// without notifications. Example: a Screen action to id S plus VariableSetTrue on variable
        /// V selects screen S, variable V titled with its name, and the SetToTrue entry.
        /// </summary>
        private void InitializeWithGroup(ActionGroup actionGroup)
        {
            var screenAction = actionGroup != null
                                   ? actionGroup.ActionsList.FirstOrDefault(a => a.Type == ActionType.Screen)
                                   : null;
            if (screenAction != null)
            {
                // Stays null when no target has the stored id.
                _selectedScreen = _screens.FirstOrDefault(s => s.Id == screenAction.TargetId);
            }
            var variableAction = actionGroup != null
                                     ? actionGroup.ActionsList.FirstOrDefault(a => a.Type != ActionType.Screen)
                                     : null;
            if (variableAction != null)
            {
                _selectedVariable = _variableSelector.GetVariableById(variableAction.TargetId);
                // The title stays null when the selector finds no variable for the id.
                _selectedVariableTitle = _selectedVariable?.Name;
                // First throws InvalidOperationException when the stored type is none of the four
                // listed.
                SelectedAction = Actions.First(a => a.Action == variableAction.Type);
            }
        }

        /// <summary>
        /// Keeps SelectedAction; the title setter notifies CanSelectAction, which turns false.
        /// </summary>
        private void ClearSelectedVariable()
        {
            _selectedVariable = null;
            SelectedVariableTitle = Properties.Resources.EmptyVariable;
        }

        private void ClearSelectedScreen()
        {
            SelectedScreen = null;
        }

        public string Title { get; private set; }

        /// <summary>
        /// Every later change of variable goes through this setter, which is why it also refreshes
        /// CanSelectAction.
        /// </summary>
        public string SelectedVariableTitle
        {
            get { return _selectedVariableTitle; }
            private set
            {
                _selectedVariableTitle = value;
                RaisePropertyChanged("SelectedVariableTitle");
                RaisePropertyChanged("CanSelectAction");
            }
        }

        public ObservableCollection<string> Screens { get; private set; }

        public string SelectedScreen
        {
            get { return _selectedScreen?.FullName ?? Properties.Resources.NotSelectedMasculine; }
            set
            {
                // A name matching no screen leaves no screen selected.
                _selectedScreen = _screens.FirstOrDefault(s => s.FullName == value);
                RaisePropertyChanged("SelectedScreen");
            }
        }

        public ObservableCollection<ActionTypeViewModel> Actions { get; private set; }

        /// <summary>
        /// Raises no change notification, so code that sets it after construction must raise it
        /// itself, as SelectVariable does.
        /// </summary>
        public ActionTypeViewModel SelectedAction { get; set; }

        public bool CanSelectAction => _selectedVariable != null && !_selectedVariable.IsEmpty;

        public ICommand SelectVariableCommand { get; private set; }

        public ICommand ClearSelectedScreenCommand { get; private set; }

        public ICommand ClearSelectedVariableCommand { get; private set; }

        /// <summary>
        /// Builds a fresh group on each read: a transition from the current screen when a target is
        /// selected, then a variable action when a non-empty variable and an action are both
        /// chosen; with neither, the group is empty.
        /// </summary>
        internal ActionGroup ActionGroup
        {
            get
            {
                var actions = new ActionGroup();
                if (_selectedScreen != null)
                {
                    actions.ActionsList.Add(new DeviceActionWithScreenTransition(_selectedScreen.Id, _currentScreen.Id, ActionType.Screen));
                }
                if (_selectedVariable != null && !_selectedVariable.IsEmpty && SelectedAction != null)
                {
                    actions.ActionsList.Add(new DeviceActionWithVariable(_selectedVariable.Id,
                                                                         SelectedAction.Action,
                                                                         _selectedVariable));
                }
                return actions;
            }
        }

        private void SelectVariable()
        {
            // Only boolean variables can be picked. A cancelled pick keeps the earlier variable
            // and its title.
            var variable = _variableSelector.SelectVariable(new[]
                                                                      {
                                                                          VariableType.B
                                                                      });
            if (variable == null)
            {
                return;
            }
            _selectedVariable = variable;
            SelectedVariableTitle = _selectedVariable.Name;
            // Defaulting to the first entry means an accepted dialog yields a variable action even
            // if no action was picked.
            if (SelectedAction == null)
            {
                SelectedAction = Actions.First();
                RaisePropertyChanged("SelectedAction");
            }
        }

    }
}
