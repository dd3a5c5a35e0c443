/*
 * Wraps a delegate that takes a cancellation token as an async command; ExecuteAsync passes the
 * token to it and returns its task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces
{
	public sealed class AsyncActionCommand : IAsyncCommand
	{
		private readonly Func<CancellationToken, Task> _action;

		public AsyncActionCommand(Func<CancellationToken, Task> action)
		{
			_action = action;
		}

		/// <summary>
		/// Shared do-nothing command whose action ignores the token and returns the task from
		/// GetCompletedTask.
		/// </summary>
		public static IAsyncCommand Empty { get; } = new AsyncActionCommand(_ => true.GetCompletedTask());

		public Task ExecuteAsync(CancellationToken token) => _action(token);
	}
}
