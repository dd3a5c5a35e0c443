namespace CommandProcessor
{
    public interface ICommandProcessor
    {
        /// <summary>
        /// Handles the command and returns its result; a failure comes back as ErrorResult.
        /// </summary>
        CommandResult Handle(Command command);
    }
}
