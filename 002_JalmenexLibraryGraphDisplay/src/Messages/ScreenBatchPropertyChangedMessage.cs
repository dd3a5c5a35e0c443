using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    /// <summary>
    /// Properties of one screen's controls changed together (a style applied to a group): the lists
    /// run in parallel, property by property, with the screen background before and after.
    /// </summary>
    internal class ScreenBatchPropertyChangedMessage
    {
        public ScreenBatchPropertyChangedMessage(Guid screenId, IEnumerable<BasePropertyElement> properties, IEnumerable<object?> oldValues,
            IEnumerable<object?> newValues, long? oldBackground, long? newBackground)
        {
            ScreenId = screenId;
            Properties = properties;
            OldValues = oldValues;
            NewValues = newValues;
            OldBackground = oldBackground;
            NewBackground = newBackground;
        }

        public Guid ScreenId { get; }

        public IEnumerable<BasePropertyElement> Properties { get; }

        public IEnumerable<object?> OldValues { get; }

        public IEnumerable<object?> NewValues { get; }

        public long? OldBackground { get; }

        public long? NewBackground { get; }
    }
}
