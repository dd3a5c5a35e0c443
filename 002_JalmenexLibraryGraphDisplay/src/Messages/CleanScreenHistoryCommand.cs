/*
 * An empty command object with no fields; only its type is meaningful.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class CleanScreenHistoryCommand
    {
        public CleanScreenHistoryCommand() { }
    }
}
