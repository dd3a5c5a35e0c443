using System;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    /// <summary>
    /// A style was changed and got a new modification label in place of the old one.
    /// </summary>
    internal class StyleModifiedMessage
    {
        public StyleModifiedMessage(Guid styleUniqueId, Guid oldLabel, Guid newLabel)
        {
            StyleUniqueId = styleUniqueId;
            OldLabel = oldLabel;
            NewLabel = newLabel;
        }

        public Guid StyleUniqueId { get; }

        public Guid OldLabel { get; }

        public Guid NewLabel { get; }
    }
}
