/*
 * A stateless marker message; an instance carries no fields or values.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class InitializeLoadingImageMessage
    {
        public InitializeLoadingImageMessage()
        {
        }
    }
}
