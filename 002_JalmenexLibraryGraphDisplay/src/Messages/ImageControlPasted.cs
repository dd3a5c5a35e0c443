using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    /// <summary>
    /// Carries the picture and control id of a pasted image control to messenger recipients.
    /// </summary>
    public sealed class ImageControlPasted
    {
        public ControlImage PastedImage;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageControlPasted"/> class.
        /// </summary>
        public ImageControlPasted(ControlImage pastedImage)
        {
            PastedImage = pastedImage;
        }
    }
}
