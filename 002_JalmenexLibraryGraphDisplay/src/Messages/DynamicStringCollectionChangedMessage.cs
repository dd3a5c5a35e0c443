/*
 * A marker message that stores nothing; its type alone is the signal.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class DynamicStringCollectionChangedMessage
    {
        public DynamicStringCollectionChangedMessage()
        {
        }
    }
}
