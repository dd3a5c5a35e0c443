/*
 * Signals clipboard content that cannot be read as graphic control data, optionally wrapping the
 * exception that caused it.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

internal sealed class InvalidGraphicControlsClipboardFormatException : Exception
{
    public InvalidGraphicControlsClipboardFormatException(string message, Exception? innerException = null)
        : base(message, innerException)
    {
    }
}
