/*
 * A marker message with no state; only its type matters.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class TextChangedMessage
    {
        public TextChangedMessage()
        {
        }
    }
}
