using System;

namespace CommandProcessor
{
    /// <summary>
    /// The processor has no handler for the command.
    /// </summary>
    public sealed class UnhandledCommandException : Exception
    {
        public UnhandledCommandException(Command command)
            : base("Unhandled command: " + command.GetType().FullName)
        {
        }
    }
}
