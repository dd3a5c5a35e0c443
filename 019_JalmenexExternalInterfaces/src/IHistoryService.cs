using Nevron.Diagram;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Provides services to save/undo commands.
    /// </summary>
    public interface IHistoryService
    {
        /// <summary>
        /// Exposes the Nevron history manager that records commands for undo.
        /// </summary>
        HistoryManager HistoryService { get; }
    }
}
