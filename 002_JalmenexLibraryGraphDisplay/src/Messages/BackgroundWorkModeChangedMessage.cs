/*
 * A marker message with no data; only its type carries meaning.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class BackgroundWorkModeChangedMessage
    {
        public BackgroundWorkModeChangedMessage()
        {
        }
    }
}
