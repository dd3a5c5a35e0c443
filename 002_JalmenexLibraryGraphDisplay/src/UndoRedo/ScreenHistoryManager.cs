/*
 * Keeps undo and redo stacks of screen edits. A pushed command goes onto the undo stack and clears
 * the redo stack. Undo moves the top command to the redo stack after UnExecute, and Redo moves it
 * back after Execute. StateChanged fires after each change so listeners can re-read CanUndo and
 * CanRedo. While a command replays, _isExecuting makes PushNewCommand ignore pushes, so property
 * changes caused by the replay create no new history.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    public sealed class ScreenHistoryManager
    {
        private readonly Stack<IHistoryCommand> _undoCommands;
        private readonly Stack<IHistoryCommand> _redoCommands;
        private bool _isExecuting;

        public event EventHandler? StateChanged;

        /// <summary>
        /// stackDepth only sets the initial capacity of each Stack; the stacks grow past it, so
        /// history length is not capped.
        /// </summary>
        public ScreenHistoryManager(int stackDepth = 50)
        {
            _undoCommands = new Stack<IHistoryCommand>(stackDepth);
            _redoCommands = new Stack<IHistoryCommand>(stackDepth);
        }

        public void PushNewCommand(IHistoryCommand command)
        {
            if (_isExecuting)
                return;

            _undoCommands.Push(command);
            // A new edit makes the redo history invalid.
            _redoCommands.Clear();
            RaiseStateChanged();
        }

        public void Undo()
        {
            try
            {
                if (!CanUndo)
                    return;

                _isExecuting = true;
                var command = _undoCommands.Pop();
                command.UnExecute();
                _redoCommands.Push(command);
                RaiseStateChanged();
            }
            finally
            {
                // The finally block clears the flag even when UnExecute throws, so later pushes
                // are recorded again.
                _isExecuting = false;
            }
        }

        public void Redo()
        {
            try
            {
                if (!CanRedo)
                    return;

                _isExecuting = true;
                var command = _redoCommands.Pop();
                command.Execute();
                _undoCommands.Push(command);
                RaiseStateChanged();
            }
            finally
            {
                _isExecuting = false;
            }
        }

        public void Reset()
        {
            _undoCommands.Clear();
            _redoCommands.Clear();
            RaiseStateChanged();
        }

        public bool CanUndo => _undoCommands.Count > 0;

        public bool CanRedo => _redoCommands.Count > 0;

        private void RaiseStateChanged()
        {
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
