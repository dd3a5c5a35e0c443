/*
 * Signals clipboard data that can't be turned back into graphic controls, and can keep the
 * underlying failure as the inner exception.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal sealed class InvalidGraphicControlsClipboardFormatException : Exception
    {
        public InvalidGraphicControlsClipboardFormatException(string message, Exception? innerException = null)
            : base(message, innerException)
        {
        }
    }
}
