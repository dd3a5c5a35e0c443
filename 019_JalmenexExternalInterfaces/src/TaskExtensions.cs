/*
 * Holds helper extensions for the Task Parallel Library. They create delay and completed tasks,
 * and they wrap a Wintellect AsyncEnumerator iterator as a Task. They also let such an iterator
 * wait on tasks and then collect their results. Other helpers add combined waits over task arrays,
 * route task faults to the caller's synchronization context, and set process-wide default
 * cultures. WithAwaiter and GetTaskResult are used as a pair inside an AsyncEnumerator iterator.
 * WithAwaiter hands a task's completion to the enumerator, and GetTaskResult later dequeues that
 * same task.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Globalization;

using Wintellect.Threading.AsyncProgModel;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Вспомогательный класс с реализациями часто используемых функций TPL.
    /// </summary>
    public static class TaskExtensions
    {
        #region static funcs
        /// <summary>
        /// Создать асинхронную задачу задержки.
        /// </summary>
        public static Task Delay(int delay)
        {
            // The task from this source completes once the timer fires after delay milliseconds.
            var tcs = new TaskCompletionSource<bool>();
            Timer timer = null;
            // The timer is created disabled. The closure can then see the assigned timer variable
            // before any callback runs, which a zero delay could otherwise race.
            timer = new Timer(_ =>
            {
                try
                {
                    timer.Dispose();
                    tcs.SetResult(false);
                }
                catch (ObjectDisposedException)
                {
                }
            },null,Timeout.Infinite,Timeout.Infinite);
            // The timer fires once after delay milliseconds, because the period is
            // Timeout.Infinite.
            timer.Change(delay, Timeout.Infinite);

            return tcs.Task;
        }

        /// <summary>
        /// Создать асинхронную операцию с указанием AsyncEnumerator.
        /// </summary>
        public static Task<T> FromAsyncEnumerator<T>(this TaskFactory<T> tf, Func<AsyncEnumerator<T>, IEnumerator<Int32>> func)
        {
            var ae = new AsyncEnumerator<T>();
            // func receives the enumerator and returns the iterator. FromAsync passes that
            // iterator to BeginExecute and takes the task's result from EndExecute.
            return tf.FromAsync(ae.BeginExecute, ae.EndExecute, func(ae), null);
        }

        /// <summary>
        /// Создать асинхронную операцию с указанием AsyncEnumerator.
        /// </summary>
        public static Task FromAsyncEnumerator(this TaskFactory tf, Func<AsyncEnumerator, IEnumerator<Int32>> func)
        {
            var ae = new AsyncEnumerator();
            return tf.FromAsync(ae.BeginExecute, ae.EndExecute, func(ae), null);
        }

        /// <summary>
        /// Создать выполненную задачу.
        /// </summary>
        public static Task<T> GetCompletedTask<T>(this T value)
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetResult(value);
            return tcs.Task;
        }

        /// <summary>
        /// Ждать завершения с использованием AsyncEnumerator.
        /// </summary>
        public static Int32 WithAwaiter(this Task task, AsyncEnumerator ae)
        {
            // Task implements IAsyncResult. When the task ends, the enumerator's End callback gets
            // the task itself, and GetTaskResult dequeues it later. The 1 is meant to be yielded
            // by the iterator as the number of operations to wait for.
            task.ContinueWith(t => ae.End()(t), TaskContinuationOptions.ExecuteSynchronously);
            return 1;
        }

        /// <summary>
        /// Получить результат завершения задачи.
        /// </summary>
        public static void GetTaskResult(this AsyncEnumerator ae)
        {
            ((Task)ae.DequeueAsyncResult()).Wait();
        }

        /// <summary>
        /// Ждать завершения с использованием AsyncEnumerator.
        /// </summary>
        public static Int32 WithAwaiter<T>(this Task<T> task, AsyncEnumerator<T> ae)
        {
            task.ContinueWith(t => ae.End()(t), TaskContinuationOptions.ExecuteSynchronously);
            return 1;
        }

        /// <summary>
        /// Получить результат завершения задачи.
        /// </summary>
        public static T GetTaskResult<T>(this AsyncEnumerator ae)
        {
            // The cast needs the dequeued item to be a Task<T>. Result blocks until it ends, and
            // it rethrows a fault as AggregateException.
            return ((Task<T>)ae.DequeueAsyncResult()).Result;
        }

        /// <summary>
        /// Обработать исключение в основной нити.
        /// </summary>
        public static Task HandleException(this Task task, Action<Exception> exceptionAction)
        {
            // The continuation runs only for faulted tasks, on the synchronization context current
            // at the time of this call. FromCurrentSynchronizationContext throws
            // InvalidOperationException when no context is set. Flatten plus GetBaseException
            // passes the innermost exception to the handler. The original task is returned so
            // calls can be chained.
            task.ContinueWith(t => exceptionAction(t.Exception.Flatten().GetBaseException()), CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
            return task;
        }

        /// <summary>
        /// Установить текущую культуру по умолчанию для всех нитей.
        /// </summary>
        public static void SetDefaultCultureForAllThreads(this Thread thread, CultureInfo culture)
        {
            // Uses reflection to write two non-public static CultureInfo fields that hold the
            // default culture and UI culture. The target argument is ignored for static fields.
            var type = typeof(CultureInfo);
            type.InvokeMember("s_userDefaultCulture", BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Static, null, culture, new Object[] { culture });
            type.InvokeMember("s_userDefaultUICulture", BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Static, null, culture, new Object[] { culture });
        }

        #region WaitAll, WaitAny

        /// <summary>
        /// Ждать, когда выполнятся все задачи.
        /// </summary>
        public static Task WhenAll(this TaskFactory tf, params Task[] tasks)
        {
            TaskCompletionSource<bool> taskSource = new TaskCompletionSource<bool>();

            // An empty array returns a task that has already completed.
            // TaskFactory.ContinueWhenAll rejects an empty array.
            if (tasks.Length == 0)
            {
                taskSource.SetResult(true);
                return taskSource.Task;
            }

            tf.ContinueWhenAll(
                tasks,
                (tasks1) =>
                {
                    // Faults take precedence over cancellation. For example, with three tasks
                    // where one faults and one is canceled, the result faults. Its
                    // AggregateException wraps each faulted task's own AggregateException.
                    List<AggregateException> exceptions = tasks1.Where(item => item.IsFaulted)
                        .Select(item => item.Exception)
                        .ToList();

                    if (exceptions.Count > 0)
                    {
                        taskSource.SetException(new AggregateException(exceptions));
                        return;
                    }

                    if (tasks1.Any(task => task.IsCanceled))
                    {
                        taskSource.SetCanceled();
                        return;
                    }

                    taskSource.SetResult(true);
                });

            return taskSource.Task;
        }

        /// <summary>
        /// Completes in the same way as whichever task in the array finishes first: faulted,
        /// canceled or successful. An empty array gives a task that has already completed.
        /// </summary>
        public static Task WhenAny(this TaskFactory tf, params Task[] tasks)
        {
            TaskCompletionSource<Boolean> taskSource = new TaskCompletionSource<bool>();

            if (tasks.Length == 0)
            {
                taskSource.SetResult(true);
                return taskSource.Task;
            }

            tf.ContinueWhenAny(
               tasks,
               (task) =>
               {
                   if (task.IsFaulted)
                   {
                       // The first task's AggregateException becomes the inner exception of the
                       // returned task's fault.
                       taskSource.SetException(task.Exception);
                       return;
                   }

                   if (task.IsCanceled)
                   {
                       taskSource.SetCanceled();
                       return;
                   }

                   taskSource.SetResult(true);
               });

            return taskSource.Task;
        }

        #endregion
        #endregion
    }
}
