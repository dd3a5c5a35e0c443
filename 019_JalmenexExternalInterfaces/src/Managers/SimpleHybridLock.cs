/*
 * Provides mutual exclusion around a shared counter of callers. Enter increments it, and only the
 * caller that raises it to one proceeds at once; others block on the instance's auto-reset event.
 * Each Enter must be paired with one later Exit.
 */
namespace Managers
{
	using System;
	using System.Threading;
	/// <summary>
	/// The first thread enters without blocking; later ones wait on an event owned by this
	/// instance.
	/// </summary>
	public sealed class SimpleHybridLock : IDisposable
	{
		private int waiters = 0;
		private int locked = 0;
		private readonly AutoResetEvent waiterEvent = new AutoResetEvent(false);

		
		public void Enter()
		{
			// With two threads, the first takes the count from 0 to 1 and returns; the second
			// makes it 2 and waits.
			if (Interlocked.Increment(ref waiters) == 1)
				return;
			disposed=false;

			waiterEvent.WaitOne();
		}
		public void Exit()
		{
			// Reaching zero means nobody waits, so no signal is sent; otherwise Set releases one
			// waiter. A Set issued before that waiter reaches WaitOne stays pending, so the wakeup
			// is not lost.
			if (Interlocked.Decrement(ref waiters) == 0)
				return;
			disposed = false;
			waiterEvent.Set();

		}

		private sealed class SingletonAutoResetEvent
		{
			private static AutoResetEvent waiterLock = new AutoResetEvent(false);

			public SingletonAutoResetEvent() { }

			internal static AutoResetEvent Current
			{
				get
				{
					return waiterLock;
				}
			}
		}



		bool disposed=true;
		public SimpleHybridLock() { }
		
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				waiterEvent.Close();
				disposed = true;
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		~SimpleHybridLock()
		{
			Dispose(false);
		}
	}

}
