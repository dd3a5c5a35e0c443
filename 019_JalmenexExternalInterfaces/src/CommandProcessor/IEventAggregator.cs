using System;

namespace CommandProcessor
{
    public interface IEventAggregator
    {
        /// <summary>
        /// Delivers the event to every registered handler.
        /// </summary>
        void Publish(Event @event);

        /// <summary>
        /// Registers the handler; disposing the returned object removes it.
        /// </summary>
        IDisposable RegisterHandler(IEventHandler handler);
    }
}
