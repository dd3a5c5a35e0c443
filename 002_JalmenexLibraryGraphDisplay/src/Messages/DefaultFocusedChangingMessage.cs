/*
 * Carries a model Guid and a proposed new value typed as object, plus a Cancel flag that starts
 * false.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class DefaultFocusedChangingMessage
    {
        public Guid ModelId { get; }

        public object NewValue { get; }

        public bool Cancel { get; set; }

        public DefaultFocusedChangingMessage(Guid modelId, object newValue)
        {
            ModelId = modelId;
            NewValue = newValue;
        }
    }
}
