/*
 * A marker message with an empty constructor and no stored data.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class ParameterCollectionChangedMessage
    {
        public ParameterCollectionChangedMessage() { }
    }
}
