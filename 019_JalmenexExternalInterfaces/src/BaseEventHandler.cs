/*
 * Runs each event through a subclass's HandleEvent and reports any exception it throws through the
 * injected message service, so that a failure is shown rather than propagated.
 */
using System;
using CommandProcessor;

namespace Jalmenex.ExternalInterfaces
{
    public abstract class BaseEventHandler : IEventHandler
    {
        private readonly IShowingMessage _showingMessage;

        protected BaseEventHandler(IShowingMessage showingMessage)
        {
            _showingMessage = showingMessage;
        }

        protected abstract void HandleEvent(Event @event);

        public void Handle(Event @event)
        {
            try
            {
                HandleEvent(@event);
            }
            catch (Exception ex)
            {
                // An exception from HandleEvent stops here and does not reach the caller of
                // Handle.
                _showingMessage.ShowErrorMessageWithDetails(ex, null);
            }
        }
    }
}
