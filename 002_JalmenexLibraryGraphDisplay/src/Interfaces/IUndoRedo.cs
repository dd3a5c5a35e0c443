namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    /// <summary>
    /// Interface for undo-redo operations
    /// </summary>
    public interface IUndoRedo
    {
        /// <summary>
        /// It explain can we do Undo-operation
        /// </summary>
        bool CanUndo { get; }

        /// <summary>
        /// It explain can we do Redo-operation
        /// </summary>
        bool CanRedo { get; }

        /// <summary>
        /// Does Undo-operation
        /// </summary>
        void Undo();
        
        /// <summary>
        /// Does Redo-operation
        /// </summary>
        void Redo();

        /// <summary>
        /// Add new <see cref="HistoryItem"/>
        /// </summary>
        void Add(HistoryItem item);
    }
}
