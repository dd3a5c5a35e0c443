/*
 * Registry of domain-event delegates and their dispatch. Registering puts a delegate at the front
 * of one shared, lock-guarded list and returns a remover whose Dispose unregisters it. Raise and
 * RaiseWithDeferredCreation run only the matching handle and replace delegates over a snapshot of
 * the list. The async variants walk a snapshot one delegate at a time and wait for async handlers
 * between steps. A replace delegate swaps the event that later delegates receive, and setting
 * Handled stops dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jalmenex.General {
    public static class DomainEvents {
        /// <summary>
        /// Holds delegates for every event type together. Dispatch picks them out by type test, and
        /// since HandleDelegate and Func are contravariant, a handler registered for a base event
        /// type also receives derived events, while replace delegates match only the exact type.
        /// </summary>
        private static readonly List<Delegate> _actions = new List<Delegate>();
        private static readonly object _lockObject = new object();
        public delegate void HandleDelegate<in T>(T @event)
        where T : DomainEvent;

        public delegate T ReplaceDelegate<T>(T @event)
            where T : DomainEvent;

        public static DomainEventRegistrationRemover RegisterHandler<T>(HandleDelegate<T> action)
            where T : DomainEvent {
            AddDelegate(action);

            // The remover closes over the same delegate instance, so Remove finds it by equality.
            // A second Dispose finds nothing to remove, and if the same delegate was registered
            // twice, one Dispose removes only one copy.
            return new DomainEventRegistrationRemover(() => RemoveDelegate(action));
        }

        public static DomainEventRegistrationRemover ReplaceEvent<T>(ReplaceDelegate<T> action)
            where T : DomainEvent {
            AddDelegate(action);

            return new DomainEventRegistrationRemover(() => RemoveDelegate(action));
        }

        public static DomainEventRegistrationRemover RegisterAsyncHandler<T>(
            Func<T, Task> func) where T : DomainEvent {
            AddDelegate(func);

            return new DomainEventRegistrationRemover(() => RemoveDelegate(func));
        }

        public static void Raise<T>(T args)
            where T : DomainEvent {
            var actions = GetSynchronousDelegates<T>(_actions);

            RaiseEvent(args, actions);
        }

        /// <summary>
        /// The factory runs only when at least one synchronous delegate matches, so no event is
        /// built when nobody listens.
        /// </summary>
        public static void RaiseWithDeferredCreation<T>(Func<T> createEvent)
            where T : DomainEvent {
            var actions = GetSynchronousDelegates<T>(_actions);
            if (!actions.Any())
                return;

            var args = createEvent();

            RaiseEvent(args, actions);
        }

        public static Task RaiseAsync<T>(T @event)
            where T : DomainEvent {
            var taskSource = new TaskCompletionSource<bool>();

            IEnumerator<Delegate> enumerator;

            lock (_lockObject) {
                // The list is copied under the lock, so registrations made during dispatch do not
                // affect this raise.
                enumerator = _actions.ToList().GetEnumerator();
            }

            RunSequentially(enumerator, @event, taskSource);

            var task = taskSource.Task;

            // The continuation runs whether the task succeeds or faults, so the enumerator is
            // always disposed.
            task.ContinueWith(_ => enumerator.Dispose());

            return task;
        }

        public static Task RaiseWithDeferredCreationAsync<T>(Func<T> createEvent)
            where T : DomainEvent {
            List<Delegate> actions;

            lock (_lockObject) {
                actions = _actions.ToList();
            }

            // Applies the same type tests that RunSequentially uses, so the factory is skipped
            // when no delegate would receive the event.
            if (!actions.Any(item => item is HandleDelegate<T> || item is ReplaceDelegate<T> || item is Func<T, Task>)) {
                return new TaskCompletionSource<bool>().GetCompletedTask(true);
            }

            var ev = createEvent();

            var taskSource = new TaskCompletionSource<bool>();

            var enumerator = actions.GetEnumerator();

            RunSequentially(enumerator, ev, taskSource);

            var task = taskSource.Task;

            task.ContinueWith(_ => enumerator.Dispose());

            return task;
        }

        /// <summary>
        /// Handles one delegate per call and then recurses. Synchronous delegates recurse directly,
        /// while an async one resumes in a continuation on the thread that completes its task. An
        /// exception at any depth faults taskSource, and TrySet makes repeated attempts harmless.
        /// </summary>
        private static void RunSequentially<T>(
            IEnumerator<Delegate> enumerator, T ev, TaskCompletionSource<bool> taskSource)
            where T : DomainEvent {
            try {
                // Handled is checked before advancing, so a handler that sets it ends dispatch.
                // After a replacement the check applies to the new event, and a null replacement
                // makes this check throw, which faults the task.
                if (ev.Handled || !enumerator.MoveNext()) {
                    taskSource.TrySetResult(true);

                    return;
                }

                switch (enumerator.Current) {
                    case HandleDelegate<T> action:
                        action(ev);

                        RunSequentially(enumerator, ev, taskSource);
                        return;

                    case ReplaceDelegate<T> replaceDelegate:
                        var result = replaceDelegate(ev);

                        RunSequentially(enumerator, result, taskSource);
                        return;

                    case Func<T, Task> asyncAction:
                        asyncAction(ev).
                            ContinueWith(t => {
                                    // A canceled handler task has no Exception, so dispatch
                                    // continues past it. A faulted task stores its
                                    // AggregateException as the result.
                                    if (t.Exception != null) {
                                        taskSource.TrySetException(t.Exception);

                                        return;
                                    }

                                    RunSequentially(enumerator, ev, taskSource);
                                },
                                TaskContinuationOptions.ExecuteSynchronously);

                        return;

                    // Delegates registered for other event types are skipped.
                    default:
                        RunSequentially(enumerator, ev, taskSource);
                        break;
                }
            } catch (Exception exception) {
                taskSource.TrySetException(exception);
            }
        }

        /// <summary>
        /// A replacement rebinds the local event, so later handlers see the new one. A handler's
        /// exception propagates to the caller of Raise and skips the remaining handlers.
        /// </summary>
        private static void RaiseEvent<T>(T @event, IEnumerable<Delegate> actions)
            where T : DomainEvent {
            foreach (var item in actions) {
                if (@event.Handled)
                    return;

                switch (item) {
                    case HandleDelegate<T> action:
                        action(@event);

                        break;

                    case ReplaceDelegate<T> replaceDelegate:
                        @event = replaceDelegate(@event);

                        break;
                }
            }
        }

        private static ICollection<Delegate> GetSynchronousDelegates<T>(IEnumerable<Delegate> actions)
            where T : DomainEvent {
            List<Delegate> result;

            lock (_lockObject) {
                result = actions.
                    Where(item => item is HandleDelegate<T> || item is ReplaceDelegate<T>).
                    ToList();
            }

            return result;
        }

        private static void AddDelegate(Delegate action) {
            lock (_lockObject) {
                // Inserting at index 0 makes the newest registration run first.
                _actions.Insert(0, action);
            }
        }

        private static void RemoveDelegate(Delegate action) {
            lock (_lockObject) {
                _actions.Remove(action);
            }
        }

        public sealed class DomainEventRegistrationRemover : IDisposable {
            private readonly Action _callOnDispose;
            private DomainEventRegistrationRemover _next;

            internal DomainEventRegistrationRemover(Action callOnDispose) {
                _callOnDispose = callOnDispose ?? throw new ArgumentNullException(nameof(callOnDispose));
            }

            /// <summary>
            /// Links the argument in front of this remover and returns the argument. For example,
            /// a.Union(b).Union(c) disposes c, then b, then a. Any earlier link on the argument is
            /// overwritten.
            /// </summary>
            public DomainEventRegistrationRemover Union(DomainEventRegistrationRemover unsubscriber) {
                unsubscriber._next = this;

                return unsubscriber;
            }

            public void Dispose() {
                _callOnDispose();

                _next?.Dispose();
            }
        }
    }
}
