namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    /// <summary>
    /// history command interface
    /// </summary>
    public interface IHistoryCommand
    {
        /// <summary>
        /// execute command
        /// </summary>
        bool Execute();

        /// <summary>
        /// un execute command
        /// </summary>
        bool UnExecute();
    }
}
