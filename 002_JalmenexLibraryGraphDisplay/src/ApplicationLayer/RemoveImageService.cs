/*
 * Reports an image removal by sending an ImageRemovedMessage with the control id and its image
 * hashes through the messenger; nothing is deleted here, and the work falls to registered
 * recipients.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal class RemoveImageService : IRemoveImageService
    {
        private readonly IMessenger _messenger;
        public RemoveImageService(IMessenger messenger)
        {
            _messenger = messenger;
        }
        public void RemoveImage(Guid controlId, IEnumerable<string> controlImageHashes)
        {
            _messenger.Send(new ImageRemovedMessage(controlId, controlImageHashes));
        }
    }
}
