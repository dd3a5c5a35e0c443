/*
 * Bridges iterator-driven AsyncEnumerator code and TPL tasks: FromAsyncEnumerator wraps an
 * iterator as a Task, WithAwaiter lets that iterator wait on a task, and GetTaskResult reads the
 * finished task afterward. The iterator must yield WithAwaiter's return value before it calls
 * GetTaskResult.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Wintellect.Threading.AsyncProgModel;

namespace Jalmenex.ExternalInterfaces
{
    public static class AsyncEnumeratorExtensions
    {
        public static Task<T> FromAsyncEnumerator<T>(
            this TaskFactory<T> tf,
            Func<AsyncEnumerator<T>, IEnumerator<int>> func)
        {
            AsyncEnumerator<T> ae = new AsyncEnumerator<T>();
            // The iterator is created here with ae and handed to BeginExecute, and the current
            // culture goes in as the state argument.
            return tf.FromAsync(ae.BeginExecute, ae.EndExecute, func(ae),
                Thread.CurrentThread.CurrentCulture);
        }

        public static Task FromAsyncEnumerator(
            this TaskFactory tf,
            Func<AsyncEnumerator, IEnumerator<int>> func)
        {
            AsyncEnumerator ae = new AsyncEnumerator();
            return tf.FromAsync(ae.BeginExecute, ae.EndExecute, func(ae),
                Thread.CurrentThread.CurrentCulture);
        }

        public static int WithAwaiter(this Task task, AsyncEnumerator ae)
        {
            // The task itself is the IAsyncResult passed to ae's callback, and
            // ExecuteSynchronously runs that callback on the thread that completes the task.
            task.ContinueWith(t => ae.End()(t),
                TaskContinuationOptions.ExecuteSynchronously);
            // This is the one pending operation, for the iterator to yield.
            return 1;
        }

        public static int WithAwaiter<T>(this Task<T> task, AsyncEnumerator<T> ae)
        {
            task.ContinueWith(t => ((AsyncEnumerator)ae).End()(t),
                TaskContinuationOptions.ExecuteSynchronously);
            return 1;
        }

        public static void GetTaskResult(this AsyncEnumerator ae)
        {
            Task t = (Task)ae.DequeueAsyncResult();
            t.Wait();  // We're blocking; no benefit from await here
        }

        public static T GetTaskResult<T>(this AsyncEnumerator ae)
        {
            Task<T> t = (Task<T>)ae.DequeueAsyncResult();
            return t.Result;   // We're blocking; no benefit from await here
        }
    }
}
