/*
 * An empty marker message; instances hold no fields or values.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class PollingParametersChangedMessage
    {
        public PollingParametersChangedMessage()
        {
        }
    }
}
