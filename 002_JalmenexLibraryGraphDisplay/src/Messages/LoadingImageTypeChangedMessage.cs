/*
 * Carries only the new LoadingImageType value, not the previous one, and it is fixed at
 * construction.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class LoadingImageTypeChangedMessage
    {
        public LoadingImageType NewValue { get; }

        public LoadingImageTypeChangedMessage(LoadingImageType newValue)
        {
            NewValue = newValue;
        }
    }
}
