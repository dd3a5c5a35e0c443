/*
 * States of the history manager; only Started lets undo and redo run.
 */
namespace Jalmenex.LibraryGraphDisplay.Classes.HistoryManager
{
    public enum HistoryManagerStatus
    {
        Started = 0,
        Paused = 1,
        Stopped = 2,
    }
}
