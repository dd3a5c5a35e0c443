/*
 * A data-free marker message; instances hold no state at all.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class FocusBorderColorChangedMessage
    {
        public FocusBorderColorChangedMessage()
        {
        }
    }
}
