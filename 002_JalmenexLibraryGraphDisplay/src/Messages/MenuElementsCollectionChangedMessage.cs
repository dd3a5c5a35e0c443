/*
 * An empty marker message; nothing beyond the type is passed along.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class MenuElementsCollectionChangedMessage
    {
        public MenuElementsCollectionChangedMessage()
        {
        }
    }
}
