// Stand-in for Wintellect.Threading.ResourceLocks.OneManyResourceLock (PowerThreading), written from part 019's
// Managers/EventManager: a reader/writer lock, Enter(exclusive) for one writer or many readers, Leave on
// the same thread.
using System;
using System.Threading;

namespace Wintellect.Threading.ResourceLocks
{
    public sealed class OneManyResourceLock : IDisposable
    {
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        public void Enter(bool exclusive)
        {
            if (exclusive)
                _lock.EnterWriteLock();
            else
                _lock.EnterReadLock();
        }

        public void Leave()
        {
            if (_lock.IsWriteLockHeld)
                _lock.ExitWriteLock();
            else
                _lock.ExitReadLock();
        }

        public void Dispose()
        {
            _lock.Dispose();
        }
    }
}
