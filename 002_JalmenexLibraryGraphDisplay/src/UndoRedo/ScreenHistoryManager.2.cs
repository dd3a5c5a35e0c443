/*
 * Keeps undo and redo stacks of history commands. A new command goes on the undo stack and clears
 * redo, while Undo and Redo move one command between the stacks as they run it. Every change
 * raises StateChanged. A flag set while a command runs makes PushNewCommand ignore commands
 * recorded during that run.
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

        /// <summary>
        /// stackDepth sets only each stack's initial capacity; a Stack grows past it.
        /// </summary>
        public ScreenHistoryManager(int stackDepth = 50)
        {
            _undoCommands = new Stack<IHistoryCommand>(stackDepth);
            _redoCommands = new Stack<IHistoryCommand>(stackDepth);
        }

        public void PushNewCommand(IHistoryCommand command)
        {
            // Ignored while Undo or Redo is running a command, so replaying does not record itself
            // or clear the redo stack.
            if (_isExecuting)
            {
                return;
            }
            _undoCommands.Push(command);
            _redoCommands.Clear();
            RaiseStateChanged();
        }

        public void Undo()
        {
            try
            {
                if (!CanUndo)
                {
                    return;
                }
                _isExecuting = true;

                var command = _undoCommands.Pop();
                // If UnExecute throws, the popped command is on neither stack and no event is
                // raised; the finally block still clears the flag.
                command.UnExecute();
                _redoCommands.Push(command);
                RaiseStateChanged();
            }
            finally
            {
                _isExecuting = false;
            }
        }

        public void Redo()
        {
            try
            {
                if (!CanRedo)
                {
                    return;
                }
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

        void RaiseStateChanged() => StateChanged?.Invoke(this, EventArgs.Empty);

        public event EventHandler StateChanged;
    }
}
