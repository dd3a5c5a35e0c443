/*
 * A parameterless marker message; nothing is stored in an instance.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class ControlImageChangedMessage
    {
        public ControlImageChangedMessage()
        {
        }
    }
}
