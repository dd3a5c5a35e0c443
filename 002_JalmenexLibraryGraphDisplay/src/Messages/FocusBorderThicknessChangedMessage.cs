/*
 * An empty marker message; receivers get only the type, no values.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class FocusBorderThicknessChangedMessage
    {
        public FocusBorderThicknessChangedMessage()
        {
        }
    }
}
