namespace Jalmenex.LibraryGraphDisplay.Messages
{
    /// <summary>
    /// Signal with no data; a color group collection changed.
    /// </summary>
    internal class ColorGroupCollectionChangedMessage
    {
        public ColorGroupCollectionChangedMessage()
        {
        }
    }
}
