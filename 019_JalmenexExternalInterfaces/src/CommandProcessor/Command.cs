namespace CommandProcessor
{
    /// <summary>
    /// A request sent to one ICommandProcessor, which answers it with a CommandResult.
    /// </summary>
    public abstract class Command
    {
    }
}
