/*
 * An undoable action that pairs Execute with UnExecute for undo and redo.
 */
namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    public interface IHistoryCommand
    {
        void Execute();

        void UnExecute();
    }
}
