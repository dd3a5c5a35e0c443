// Stand-in for Wintellect.Threading.AsyncProgModel.AsyncEnumerator (PowerThreading), written from part 019's
// callers (AsyncEnumeratorExtensions, TaskExtensions): an iterator drives an asynchronous routine. Each
// `yield return n` suspends it until n operations started with End() as their callback have completed;
// DequeueAsyncResult hands those completions back in order. BeginExecute/EndExecute wrap the whole run in
// the APM pattern for TaskFactory.FromAsync.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Wintellect.Threading.AsyncProgModel
{
    public class AsyncEnumerator
    {
        private readonly object _gate = new object();
        private readonly Queue<IAsyncResult> _completed = new Queue<IAsyncResult>();
        private IEnumerator<int> _routine;
        private TaskCompletionSource<object> _run;
        private AsyncCallback _callback;
        private int _arrived;
        private int _awaited = -1;

        public IAsyncResult BeginExecute(IEnumerator<int> enumerator, AsyncCallback callback, object state)
        {
            _routine = enumerator;
            _callback = callback;
            _run = new TaskCompletionSource<object>(state);
            Resume();
            return _run.Task;
        }

        public void EndExecute(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The callback to give an asynchronous operation; its completion counts towards the current yield.
        /// </summary>
        public AsyncCallback End()
        {
            return result =>
            {
                lock (_gate)
                {
                    _completed.Enqueue(result);
                    _arrived++;
                    if (_awaited < 0 || _arrived < _awaited)
                        return;
                    _arrived -= _awaited;
                    _awaited = -1;
                }
                Resume();
            };
        }

        public IAsyncResult DequeueAsyncResult()
        {
            lock (_gate)
                return _completed.Dequeue();
        }

        private void Resume()
        {
            while (true)
            {
                try
                {
                    if (!_routine.MoveNext())
                    {
                        _run.SetResult(null);
                        break;
                    }
                }
                catch (Exception e)
                {
                    _run.SetException(e);
                    break;
                }
                lock (_gate)
                {
                    if (_arrived < _routine.Current)
                    {
                        _awaited = _routine.Current;
                        return;
                    }
                    _arrived -= _routine.Current;
                }
            }
            _callback?.Invoke(_run.Task);
        }
    }

    /// <summary>
    /// A routine that produces a value: it sets Result before it ends, and EndExecute returns it.
    /// </summary>
    public class AsyncEnumerator<TResult> : AsyncEnumerator
    {
        public TResult Result { get; set; }

        public new TResult EndExecute(IAsyncResult result)
        {
            base.EndExecute(result);
            return Result;
        }
    }
}
