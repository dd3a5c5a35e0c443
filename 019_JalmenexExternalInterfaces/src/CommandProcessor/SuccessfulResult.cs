namespace CommandProcessor
{
    /// <summary>
    /// The result of a command that succeeded and returns no data.
    /// </summary>
    public sealed class SuccessfulResult : CommandResult
    {
        public static readonly SuccessfulResult Instance = new SuccessfulResult();

        private SuccessfulResult()
        {
        }
    }
}
