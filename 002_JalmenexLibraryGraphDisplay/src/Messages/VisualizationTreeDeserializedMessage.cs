/*
 * An empty marker message; it holds nothing beyond its type.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class VisualizationTreeDeserializedMessage
    {
        public VisualizationTreeDeserializedMessage() { }
    }
}
