/*
 * History command that groups other history commands, which can be added and counted.
 */
namespace Jalmenex.ExternalInterfaces
{
    public interface IGroupHistoryCommand : IHistoryCommand
    {
        int GetCountCommands();
        void AddCommand(IHistoryCommand command);
    }
}
