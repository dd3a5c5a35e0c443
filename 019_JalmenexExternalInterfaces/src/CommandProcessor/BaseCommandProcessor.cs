using System;

namespace CommandProcessor
{
    /// <summary>
    /// A processor in a chain: a command that HandleCommand rejects with UnhandledCommandException goes to the
    /// next processor; at the end of the chain, and for any other exception, the result is an ErrorResult.
    /// </summary>
    public abstract class BaseCommandProcessor : ICommandProcessor
    {
        private readonly BaseCommandProcessor _nextProcessor;

        protected BaseCommandProcessor(BaseCommandProcessor nextProcessor)
        {
            _nextProcessor = nextProcessor;
        }

        protected abstract CommandResult HandleCommand(Command command);

        public CommandResult Handle(Command command)
        {
            try
            {
                return HandleCommand(command);
            }
            catch (UnhandledCommandException) when (_nextProcessor != null)
            {
                return _nextProcessor.Handle(command);
            }
            catch (Exception e)
            {
                return new ErrorResult(e);
            }
        }
    }
}
