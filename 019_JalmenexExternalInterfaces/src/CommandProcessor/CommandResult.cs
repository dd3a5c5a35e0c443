namespace CommandProcessor
{
    /// <summary>
    /// The answer to a command: SuccessfulResult, ErrorResult or a result type that carries data.
    /// </summary>
    public abstract class CommandResult
    {
        /// <summary>
        /// Throws ContractException around the error of an ErrorResult; any other result is returned as it is.
        /// </summary>
        public virtual CommandResult ThrowIfCommandExecutedWithException()
        {
            return this;
        }

        /// <summary>
        /// The result as the type the command answers with; another type throws InvalidCastException.
        /// </summary>
        public T As<T>() where T : CommandResult
        {
            return (T)this;
        }
    }
}
