namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    /// <summary>
    /// Determines the possibility to receive focus.
    /// </summary>
    public interface IFocused
    {
        /// <summary>
        /// Settable so the editor can move focus onto or off this element.
        /// </summary>
        bool IsFocused
        {
            get;
            set;
        }
    }
}
