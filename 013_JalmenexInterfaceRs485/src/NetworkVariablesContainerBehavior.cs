/*
 * Gives a WinForms container of Rs485BaseVariableView children list-style multi-selection driven
 * by mouse, modifier keys and shortcuts. Start, which the constructor and Resume both call, hooks
 * the container's events, and Pause unhooks them. Each added view's SelectionChanging is hooked so
 * that a selection change a view requests can be widened or cancelled. A plain change keeps only
 * that view selected, Ctrl leaves other views as they are, and Shift selects a range from a stored
 * anchor index. Ctrl+A selects all, Escape clears, and Delete runs the supplied remove action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.InterfaceRs485.Views;

namespace Jalmenex.InterfaceRs485
{
    public sealed class NetworkVariablesContainerBehavior
    {
        private readonly Control _variablesContainer;
        private readonly Action _variableRemoveAction;
        /// <summary>
        /// Anchor position in the container's Controls for Shift range selection. Ctrl and plain
        /// selection changes set it, and a left click on the container, Escape or Delete resets it
        /// to 0.
        /// </summary>
        private int _currentVariableIndex; 

        public NetworkVariablesContainerBehavior(Control variablesContainer, Action variableRemoveAction)
        {
            _variablesContainer = variablesContainer;
            _variableRemoveAction = variableRemoveAction;
            
            // Start and Resume add handlers without removing earlier ones, so calling either again
            // without Pause in between makes every event run twice.
            Start();
        }

        public void Start()
        {
            _variablesContainer.ControlAdded += OnControlAdded;
            _variablesContainer.ControlRemoved += OnControlRemoved;
            _variablesContainer.MouseClick += OnMouseClick;
            _variablesContainer.KeyDown += OnVariablesContainerKeyDown;
        }

        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            // Focus lets the container's KeyDown receive Ctrl+A, Escape and Delete.
            _variablesContainer.Focus();
            if (e.Button == MouseButtons.Left)
            {
                // A left click on the container itself clears every selection and moves the anchor
                // back to the first control.
                SetVariablesSelectionState(false);
                _currentVariableIndex = 0;
            }
        }

        private void OnControlRemoved(object sender, ControlEventArgs e)
        {
            var variableView = e.Control as Rs485BaseVariableView;
            if (variableView == null)
                return;

            variableView.SelectionChanging -= OnVariableSelectionChanging;
        }

        private void OnControlAdded(object sender, ControlEventArgs e)
        {
            var variableView = e.Control as Rs485BaseVariableView;
            if (variableView == null)
                return;

            // Taking focus here lets the key shortcuts work right after a view is added.
            _variablesContainer.Focus();
            variableView.SelectionChanging += OnVariableSelectionChanging;
        }

        public void Resume()
        {
            Start();
        }

        public void Pause()
        {
            _variablesContainer.ControlAdded -= OnControlAdded;
            _variablesContainer.ControlRemoved -= OnControlRemoved;
            _variablesContainer.MouseClick -= OnMouseClick;
            _variablesContainer.KeyDown -= OnVariablesContainerKeyDown;
        }

        private void OnVariablesContainerKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            switch (keyEventArgs.KeyCode)
            {
                case Keys.A:
                    if (keyEventArgs.Control)
                        SetVariablesSelectionState(true);
                    break;
                case Keys.Escape:
                    SetVariablesSelectionState(false);
                    _currentVariableIndex = 0;
                    break;
                case Keys.Delete:
                    // Indices shift after removal, so the anchor is reset to 0 once the action has
                    // run.
                    _variablesContainer.SuspendLayout();
                    if (_variableRemoveAction != null)
                    {
                        _variableRemoveAction();
                        _currentVariableIndex = 0;
                    }
                    _variablesContainer.ResumeLayout();
                    break;
            }
        }

        private void OnVariableSelectionChanging(object sender, General.ActionEventArgs<bool> eventArgs)
        {
            var variableView = sender as Rs485BaseVariableView;
            if (variableView == null)
                return;

            var newSelectionState = eventArgs.Value;

            // The handler is unhooked while it sets Presenter.Selected on views, which can include
            // this one, so a change raised on this view isn't handled again here. It is hooked
            // again at the end.
            variableView.SelectionChanging -= OnVariableSelectionChanging;
            // Only exactly Control or Shift matches, so combinations such as Ctrl+Shift fall to
            // the default case.
            switch (Control.ModifierKeys)
            {
                case Keys.Control:
                    _currentVariableIndex = _variablesContainer.Controls.IndexOf(variableView);
                    break;
                case Keys.Shift:
                    // Example: anchor 5 and clicked view at 2 give begin 2 and end 5. Every view
                    // is cleared, then 2 through 5 are selected. The view's own change is
                    // cancelled because the range has already set it.
                    var newCurrentVariableIndex = _variablesContainer.Controls.IndexOf(variableView);
                    var beginIndex = Math.Min(newCurrentVariableIndex, _currentVariableIndex);
                    var endIndex = Math.Max(newCurrentVariableIndex, _currentVariableIndex);
                    
                    SetVariablesSelectionState(false);
                    SetVariablesSelectionState(beginIndex, endIndex, true);
                    eventArgs.Canceled = true;
                    
                    break;
                default:
                    _currentVariableIndex = _variablesContainer.Controls.IndexOf(variableView);
                    
                    // Deselects every other view. Cancelling when the new state is false keeps an
                    // already selected view selected instead of toggling it off.
                    SetVariablesSelectionState(new[] { variableView }, false);
                    
                    eventArgs.Canceled = !newSelectionState;
                    break;
            }
            variableView.SelectionChanging += OnVariableSelectionChanging;
        }

        private void SetVariablesSelectionState(bool selected)
        {
            _variablesContainer.SuspendLayout();
            // The foreach casts each child, so any control that isn't an Rs485BaseVariableView
            // throws InvalidCastException here.
            foreach (Rs485BaseVariableView variable in _variablesContainer.Controls)
                variable.Presenter.Selected = selected;
            _variablesContainer.ResumeLayout();
        }

        private void SetVariablesSelectionState(IEnumerable<Rs485BaseVariableView> ignoreVariables, bool selected)
        {
            _variablesContainer.SuspendLayout();
            foreach (var variable in _variablesContainer.Controls.OfType<Rs485BaseVariableView>().Except(ignoreVariables))
                variable.Presenter.Selected = selected;
            _variablesContainer.ResumeLayout();
        }

        private void SetVariablesSelectionState(int beginIndex, int endIndex, bool selected)
        {
            _variablesContainer.SuspendLayout();
            // Both bounds are inclusive, and any non-view control inside the range is skipped.
            for (var i = beginIndex; i <= endIndex; i++)
            {
                var view = _variablesContainer.Controls[i] as Rs485BaseVariableView;
                if(view != null)
                    view.Presenter.Selected = selected;
            }
            _variablesContainer.ResumeLayout();
        }
    }
}
