namespace Jalmenex.LibraryGraphDisplay.Messages
{
    /// <summary>
    /// Carries no data; receiving it is the signal itself.
    /// </summary>
    internal sealed class SourceImagesChangedMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SourceImagesChangedMessage"/> class.
        /// </summary>
        public SourceImagesChangedMessage()
        {
        }
    }
}
