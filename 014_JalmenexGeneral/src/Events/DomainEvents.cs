/*
 * Keeps one process-wide handler list: Register adds a handler and returns a disposable that
 * removes it, and Raise calls each handler that casts to Action<T>.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.General.Events
{
    public static class DomainEvents
    {
        private static readonly List<Delegate> _actions = new List<Delegate>();

        private sealed class DomainEventRegistrationRemover : IDisposable
        {
            private readonly Action _callOnDispose;

            public DomainEventRegistrationRemover(Action callOnDispose)
            {
                if (callOnDispose == null)
                    throw new ArgumentNullException("callOnDispose");
                _callOnDispose = callOnDispose;
            }

            public void Dispose()
            {
                _callOnDispose();
            }
        }

        public static IDisposable Register<T>(Action<T> action)
        {
            _actions.Add(action);
            // Dispose removes one matching entry, so a handler registered twice needs two
            // disposals.
            return new DomainEventRegistrationRemover(() => _actions.Remove(action));
        }

        public static void Raise<T>(T args)
        {
            // Handlers run in registration order, and registering or disposing during Raise
            // changes the list, which makes the enumerator throw.
            foreach (var action in _actions)
            {
                var actionT = action as Action<T>;
                if (actionT != null)
                {
                    actionT(args);
                }
            }
        }
    }
}
