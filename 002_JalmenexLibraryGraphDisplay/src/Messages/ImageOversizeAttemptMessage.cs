/*
 * A marker message with no members besides its empty constructor.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class ImageOversizeAttemptMessage
    {
        public ImageOversizeAttemptMessage()
        {
        }
    }
}
