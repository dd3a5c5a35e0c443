/*
 * Undo and redo over two size-limited stacks of history commands. Undo pops a command, calls
 * UnExecute and moves it to the redo stack only if that succeeds. Redo mirrors this with Execute.
 * Both do nothing unless the status is Started, which is the enum's zero value and so the field's
 * default. While a command replays, Recorded reads false.
 */
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using System;

namespace Jalmenex.LibraryGraphDisplay.Classes.HistoryManager
{
    public sealed class HistoryManager : IDisposable, IHistoryService
    {
        private readonly VisualEditorModel document;
        private HistoryManagerStatus _status;
        private bool _disposed;

        public StackLimit<IHistoryCommand> RedoStack => redoStack;

        public StackLimit<IHistoryCommand> UndoStack => undoStack;

        private readonly StackLimit<IHistoryCommand> undoStack = new StackLimit<IHistoryCommand>(100);

        /// <summary>
        /// Holds up to 101 commands; pushing beyond that drops the oldest.
        /// </summary>
        private readonly StackLimit<IHistoryCommand> redoStack = new StackLimit<IHistoryCommand>(100 + 1);

        private bool _recorded = true;

        public HistoryManager(VisualEditorModel document)
        {
            this.document = document;
        }

        public void Reset()
        {
            undoStack.Clear();
            redoStack.Clear();
        }

        public bool CanUndo()
        {
            return undoStack.Count > 0;
        }

        public bool CanRedo()
        {
            return redoStack.Count > 0;
        }

        public bool Recorded
        {
            // False during Undo or Redo because _recorded is cleared around the replay, and false
            // whenever the status is not Started.
            get { return _recorded && _status == HistoryManagerStatus.Started; }
        }

        public void Undo()
        {
            if (!(CanUndo() && _status == HistoryManagerStatus.Started))
                return;

            _recorded = false;
            IHistoryCommand command = undoStack.Pop();
            // A command whose UnExecute returns false is already popped and is not pushed
            // anywhere, so it leaves the history.
            if (command.UnExecute())
                redoStack.Push(command);
            _recorded = true;
        }

        public void Redo()
        {
            if (!(CanRedo() && _status == HistoryManagerStatus.Started))
                return;

            _recorded = false;
            IHistoryCommand command = redoStack.Pop();
            // Likewise, a failed Execute discards the command from both stacks.
            if (command.Execute())
                undoStack.Push(command);
            _recorded = true;
        }
        /// <summary>
        /// Disposing only clears both stacks; a second call returns early.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            Reset();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
