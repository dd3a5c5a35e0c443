using System;
using System.Collections.Generic;

namespace CommandProcessor
{
    /// <summary>
    /// The program's event aggregator: each published event goes to every handler registered at that moment,
    /// in the order of registration.
    /// </summary>
    public sealed class EventAggregator : IEventAggregator
    {
        private readonly object _gate = new object();
        private readonly List<IEventHandler> _handlers = new List<IEventHandler>();

        public void Publish(Event @event)
        {
            IEventHandler[] handlers;
            // Handlers run on a copy taken under the lock and are called outside it. A handler can
            // register or dispose during Publish, and the change takes effect from the next event.
            lock (_gate)
                handlers = _handlers.ToArray();
            foreach (var handler in handlers)
                handler.Handle(@event);
        }

        public IDisposable RegisterHandler(IEventHandler handler)
        {
            lock (_gate)
                _handlers.Add(handler);
            return new Registration(this, handler);
        }

        private sealed class Registration : IDisposable
        {
            private EventAggregator _aggregator;
            private readonly IEventHandler _handler;

            public Registration(EventAggregator aggregator, IEventHandler handler)
            {
                _aggregator = aggregator;
                _handler = handler;
            }

            public void Dispose()
            {
                // A second Dispose does nothing. If the same handler was registered twice, each
                // registration removes only one entry.
                if (_aggregator == null)
                    return;
                lock (_aggregator._gate)
                    _aggregator._handlers.Remove(_handler);
                _aggregator = null;
            }
        }
    }
}
