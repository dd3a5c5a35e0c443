namespace Jalmenex.Visualization.ApplicationLayer.Exceptions
{
    /// <summary>
    /// The clipboard holds data written by a newer version of the program.
    /// </summary>
    public sealed class InvalidSerializationVersionException : Exception
    {
        public InvalidSerializationVersionException(string message) : base(message)
        {
        }
    }
}
