/*
 * Runs the screen simulation: it tracks the current screen, reported variable values and held
 * buttons, turns button events into action groups, executes them and applies their results.
 * Screens also change when a watched variable reaches 1.0, after which the host is told to set
 * that variable to 0.0. Button events enter through HandleButtonAction, host values through
 * UpdateReferencedVariable, and ExecuteStep drives the timed work. Observers follow changes
 * through the events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using ControlExtensions = Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels.ControlExtensions;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    internal sealed class SimulationService : ISimulationService, ISimulationStatusListener
    {
        /// <summary>
        /// A variable transition fires only when its value converts to exactly this.
        /// </summary>
        private const double VariableValueToTransition = 1.0;
        private const double VariableValueAfterTransition = 0.0;
        
        public SimulationService(
            IHostSimulation host, 
            IEnumerable<IUserGraphicScreen> screens, 
            IReadOnlyTransitionRepository transitionRepository, 
            IEnumerable<IVariable> variables)
        {
            _host = host;
            _transitionRepository = transitionRepository;

            // ToDictionary throws if wrapped variables left by Distinct share an id.
            _idsToVariables = variables
                .Select(v => new SimulatedVariable(v))
                .Distinct()
                .ToDictionary(v => v.Id, v => v);

            _idsToScreens = screens.ToDictionary(s => s.Id, s => s);
            // The first screen is the start screen; an empty sequence throws here.
            _initialScreen = screens.First().Id;
            // Holds only values reported through UpdateReferencedVariable; action results go to
            // the wrapped variables, while GetVariableValueById and delayed transitions read this.
            _variableIdsToValues = new Dictionary<Guid, object>();
            
            // The setter also arms the delayed transition check for the start screen.
            CurrentScreen = _initialScreen;
        }

        public event EventHandler<ScreenChangedEventArgs> ScreenChanged;

        public event EventHandler<VaribleEventArgs> VariablesChanged;

        public event EventHandler<EventArgs> ExecutionStateChanged;

        public event EventHandler<EventArgs> StepExecuted;

        public bool IsRunning
        {
            get => _isRunning;
            // Setting true, even when already running, first runs the saved paused click and the
            // held actions.
            set
            {
                _isRunning = value;
                if (_isRunning)
                    ExecuteSavedActions();
                RaiseExecutionStateChanged();
            }
        }

        public Guid CurrentScreen
        {
            get => _currentScreen;
            set
            {
                _currentScreen = value;
                // Held actions from before the switch have their reset results applied and are
                // dropped before observers hear of the new screen.
                ResetPressedActions();
                RaiseScreenChanged(value);
                // Restarts the countdown in ExecuteDelayedTransition.
                _onScreenOnScreenSimulationStep = OnScreenSimulationStep.First;
                
                // While running, runs the UnPressed side of each non-empty Pressed action group on
                // the new screen's buttons and controls.
                if (IsRunning)
                    ReleasePressedButtons();
            }
        }

        /// <summary>
        /// Only the variable-driven transitions of the current screen, re-read on each access.
        /// </summary>
        private IEnumerable<ITransitionByVariable> CurrentTransitions => 
            _transitionRepository.GetTransitionsForScreen(_currentScreen).OfType<ITransitionByVariable>().ToList();

        private void ReleasePressedButtons()
        {
            // A missing Pressed property gives null, which OfType drops along with non-group
            // values.
            var actions = _idsToScreens[_currentScreen].DeviceButtons
                .Concat(_idsToScreens[_currentScreen].ControlElements)
                .Select(control => control.GetProperty("Pressed"))
                .Select(property => property?.Value)
                .OfType<IActionGroup>()
                .Where(actionGroup => actionGroup.Actions.Any()).ToList();
            
            foreach (var action in actions)
            {
                var executableAction = new ExecutableAction(action, ExecutableAction.ActionEvent.UnPressed);
                var result = executableAction.Excecute();
                ApplyActionResult(result);
            }
        }

        public void UpdateReferencedVariable(Guid variable, object value)
        {
            // Unknown ids are ignored without any event.
            if (!_idsToVariables.TryGetValue(variable, out var simulatedVariable))
                return;

            simulatedVariable.Value = value;
            _variableIdsToValues[variable] = value;

            ChangeScreenIfNeeded(variable, value);
            RaiseVariableChanged(variable, value);
        }

        public void HandleButtonAction(int buttonId, Button button, ExecutableAction.ActionEvent eventType, ISelectableControl control)
        {
            bool CanExecuteOnPause(ExecutableAction.ActionEvent e)
            {
                return e switch
                {
                    ExecutableAction.ActionEvent.Short => true,
                    ExecutableAction.ActionEvent.Long => true,
                    _ => false
                };
            }

            // A focused control sees the event first and may consume it; any other event on a
            // button but Ok only removes focus, while Pressed and UnPressed fall through.
            if (control?.IsFocused == true)
            {
                if (control is IStateChangingByButtonControl changingControl)
                    if (changingControl.TryHandleButtonAction(eventType, button))
                        return;

                if (button != Button.Ok && eventType is not ExecutableAction.ActionEvent.Pressed and not ExecutableAction.ActionEvent.UnPressed)
                {
                    control.IsFocused = false;
                    return;
                }
            }

            // Ok uses the control's own group even when it is not focused; otherwise the current
            // screen's device button with this id is used.
            IActionGroup actionGroup = control != null && button == Button.Ok
                ? control.GetActionGroup(EventTypeToPropertyName(eventType))
                : FindActionGroupBy(buttonId, eventType);

            if (actionGroup == null)
                return;

            var currentAction = new ExecutableAction(actionGroup, eventType);

            // While paused only the latest short or long click is kept; press and release events
            // are dropped.
            if (!IsRunning)
            {
                if (CanExecuteOnPause(eventType))
                    _lastActionOnPause = currentAction;
                return;
            }

            // A repeated Pressed replaces the held action; removing a button that is not held is
            // harmless.
            if (eventType == ExecutableAction.ActionEvent.Pressed)
            {
                _pressedButtonsToActions[buttonId] = currentAction;
            }
            else if (eventType == ExecutableAction.ActionEvent.UnPressed)
            {
                _pressedButtonsToActions.Remove(buttonId);
            }

            var result = currentAction.Excecute();

            // CurrentScreen is still the old screen here, so Ok unfocuses the control unless the
            // result transitions to that same screen.
            if (control != null)
                if (result.TransitionToScreen is null || CurrentScreen != result.TransitionToScreen.Value)
                    if (button == Button.Ok)
                        control.IsFocused = false;

            ApplyActionResult(result);
        }

        public void UpdateHostWithVariableValue(Guid variable, object value)
        {
            _host.UpdateVariable(variable, value);
        }

        public void Reset()
        {
            // Writes the field, not the property: the step countdown is not restarted, held
            // actions are dropped without their reset results, and wrapped variables keep their
            // values.
            _variableIdsToValues.Clear();
            _currentScreen = _initialScreen;
            _pressedButtonsToActions.Clear();
            RaiseScreenChanged(_currentScreen);
        }

        public void ExecuteStep()
        {
            // Runs even while paused, so one step executes a click saved during the pause.
            ExecuteSavedActions();
            ExecuteDelayedTransition();
            StepExecuted?.Invoke(this, EventArgs.Empty);
        }

        public object GetVariableValueById(Guid variableId)
        {
            if (variableId == Guid.Empty)
                throw new InvalidOperationException();

            if (!_variableIdsToValues.TryGetValue(variableId, out var value))
                throw new InvalidOperationException();

            return value;
        }

        private void ExecuteDelayedTransition()
        {
            // Example: entering a screen sets First; step one moves to Second, step two checks the
            // screen's transitions once and moves to Other, which waits for the next screen
            // change.
            switch (_onScreenOnScreenSimulationStep)
            {
                case OnScreenSimulationStep.Other:
                    break;
                case OnScreenSimulationStep.First:
                    _onScreenOnScreenSimulationStep = OnScreenSimulationStep.Second;
                    break;
                case OnScreenSimulationStep.Second:
                    _onScreenOnScreenSimulationStep = OnScreenSimulationStep.Other;
                    ExecuteTransitionIfNeeded(_currentScreen);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ExecuteTransitionIfNeeded(Guid screenId)
        {
            void ExecuteTransition(Guid targetScreenId, Guid variableId)
            {
                // Targeting the current screen changes nothing and leaves the host variable alone.
                if (CurrentScreen == targetScreenId) 
                    return;
                
                CurrentScreen = targetScreenId;
                UpdateHostWithVariableValue(variableId, VariableValueAfterTransition);
            }
            
            foreach (var transition in _transitionRepository.GetTransitionsForScreen(screenId).OfType<ITransitionByVariable>())
            {
                var variable = transition.Variable.Id; 
                if (_variableIdsToValues.TryGetValue(variable, out var value))
                    if (VariableValueToTransition.Equals(Convert.ToDouble(value))) 
                    {
                        ExecuteTransition(transition.Target.Id, variable);
                        break;
                    }
            }
        }

        private void ExecuteSavedActions()
        {
            var result = _lastActionOnPause?.Excecute();
            if (result != null)
                ApplyActionResult(result);
            _lastActionOnPause = null;

            // Held buttons repeat their action on each step and their results are applied; a copy
            // is iterated since a screen change clears the held actions.
            foreach (var a in _pressedButtonsToActions.Values.ToList())
                if (_pressedButtonsToActions.ContainsValue(a))
                    ApplyActionResult(a.Excecute());
        }

        private void ApplyActionResult(ExecutableAction.ActionResult result)
        {
            // Each change function maps the current value to the new one; an id with no wrapped
            // variable throws KeyNotFoundException.
            foreach (var action in result.VariablesChanges)
            {
                var variable = _idsToVariables[action.variableId];
                var value = action.change.Invoke(variable.Value);
                variable.Value = value;
                
                RaiseVariableChanged(action.variableId, value);
                UpdateHostWithVariableValue(action.variableId, value);
            }

            // The screen changes only after all variable changes.
            if (result.TransitionToScreen.HasValue)
                CurrentScreen = result.TransitionToScreen.Value;
        }

        private void ChangeScreenIfNeeded(Guid changedVariable, object value)
        {
            // Example: a reported 1 or "1" passes; 0 or 2 returns at once.
            if (!VariableValueToTransition.Equals(Convert.ToDouble(value)))
                return;

            var transition = CurrentTransitions.FirstOrDefault(t => t.Variable.Id == changedVariable);
            if (transition == null)
                return;

            // Unlike the delayed check, this sets the screen even if it is already current,
            // resetting held actions and the countdown.
            CurrentScreen = transition.Target.Id;
            UpdateHostWithVariableValue(changedVariable, VariableValueAfterTransition);
        }

        internal static string EventTypeToPropertyName(ExecutableAction.ActionEvent eventType)
        {
            // Pressed and UnPressed share one property, so one group serves both edges; other
            // events throw NotSupportedException.
            return eventType switch
            {
                ExecutableAction.ActionEvent.Short => "ShortClick",
                ExecutableAction.ActionEvent.Long => "LongClick",
                ExecutableAction.ActionEvent.Pressed => "Pressed",
                ExecutableAction.ActionEvent.UnPressed => "Pressed",
                _ => throw new NotSupportedException($"{eventType}")
            };
        }

        private IActionGroup FindActionGroupBy(int buttonId, ExecutableAction.ActionEvent eventType)
        {
            // Null when no device button has this id or its property is not a PropertyActionGroup.
            var buttonProperty = _idsToScreens[_currentScreen]
                .DeviceButtons
                .FirstOrDefault(b => b.IdOnDevice == buttonId)
                ?.GetProperty(EventTypeToPropertyName(eventType));

            return (buttonProperty as PropertyActionGroup)?.ActionGroup;
        }

        private void ResetPressedActions()
        {
            _pressedButtonsToActions.Values.ToList().ForEach(a => ApplyActionResult(a.Reset()));
            _pressedButtonsToActions.Clear();
        }

        private void RaiseExecutionStateChanged()
        {
            ExecutionStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseVariableChanged(Guid variable, object value)
        {
            VariablesChanged?.Invoke(this, new VaribleEventArgs(variable, value));
        }

        private void RaiseScreenChanged(Guid screen)
        {
            ScreenChanged?.Invoke(this, new ScreenChangedEventArgs(screen));
        }

        private enum OnScreenSimulationStep
        {
            First,
            Second,
            Other
        }
        
        private readonly IHostSimulation _host;
        private readonly IReadOnlyTransitionRepository _transitionRepository;
        private readonly IDictionary<Guid, SimulatedVariable> _idsToVariables;
        private readonly IDictionary<Guid, IUserGraphicScreen> _idsToScreens;
        private readonly IDictionary<Guid, object> _variableIdsToValues;
        private readonly Guid _initialScreen;

        private bool _isRunning;

        private OnScreenSimulationStep _onScreenOnScreenSimulationStep;
        private Guid _currentScreen;
        /// <summary>
        /// The latest short or long click received while paused.
        /// </summary>
        private ExecutableAction _lastActionOnPause;

        /// <summary>
        /// Keyed by device button id; holds actions from Pressed until UnPressed and is filled only
        /// while running.
        /// </summary>
        private Dictionary<int, ExecutableAction> _pressedButtonsToActions = new();
    }
}
