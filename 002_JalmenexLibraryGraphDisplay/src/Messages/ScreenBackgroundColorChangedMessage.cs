namespace Jalmenex.LibraryGraphDisplay.Messages
{
    /// <summary>
    /// Signal with no data; screen background color changed.
    /// </summary>
    internal class ScreenBackgroundColorChangedMessage
    {
        public ScreenBackgroundColorChangedMessage()
        {
        }
    }
}
