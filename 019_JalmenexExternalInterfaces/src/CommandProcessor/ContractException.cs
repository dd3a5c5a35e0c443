using System;

namespace CommandProcessor
{
    /// <summary>
    /// Thrown by ThrowIfCommandExecutedWithException; the command's own error is the inner exception.
    /// </summary>
    public sealed class ContractException : Exception
    {
        public ContractException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }
}
