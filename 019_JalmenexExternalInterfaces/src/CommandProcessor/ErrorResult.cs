using System;

namespace CommandProcessor
{
    /// <summary>
    /// The result of a command that failed, with the exception that tells why.
    /// </summary>
    public sealed class ErrorResult : CommandResult
    {
        public ErrorResult(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public override CommandResult ThrowIfCommandExecutedWithException()
        {
            throw new ContractException(Exception);
        }
    }
}
