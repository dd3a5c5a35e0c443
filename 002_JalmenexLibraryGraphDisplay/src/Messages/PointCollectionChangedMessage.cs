/*
 * A data-free marker message; its type is the only information carried.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class PointCollectionChangedMessage
    {
        public PointCollectionChangedMessage()
        {
        }
    }
}
