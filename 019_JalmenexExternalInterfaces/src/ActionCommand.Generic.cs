/*
 * Wraps a delegate as a command. The one-type-argument form either takes the argument at execution
 * time or replays a parameter stored at construction. The two-type-argument form binds its first
 * argument when built and takes the second from the caller. The static Empty properties hand out
 * do-nothing commands.
 */
namespace Jalmenex.ExternalInterfaces {
	using System;

	public sealed class ActionCommand<T> : ICommand<T>, ICommand {
		#region Data members

		private readonly Action<T> _action;
		/// <summary>
		/// Passed to the action by the parameterless Execute; stays default(T) when the
		/// single-argument constructor is used.
		/// </summary>
		private readonly T _commandParameter;

		#endregion

		#region Properties

		private static ICommand _emptyWithoutArguments;

		/// <summary>
		/// Created on first read and reused afterwards; executing it does nothing.
		/// </summary>
		public static ICommand EmptyWithoutArguments { get { return _emptyWithoutArguments ?? (_emptyWithoutArguments = new EmptyCommand()); } }

		#endregion

		#region Constructors

		public ActionCommand(Action<T> action) {
			_action = action;
		}

		public ActionCommand(T commandParameter, Action<T> action) {
			_commandParameter = commandParameter;
			_action = action;
		}

		#endregion

		#region ICommand<T> members

		private static ICommand<T> _empty = new EmptyCommand<T>();

		public static ICommand<T> Empty { get { return _empty ?? (_empty = new EmptyCommand<T>()); } }

		public void Execute(T arg) {
			_action(arg);
		}

		#endregion

		#region Execute Method

		/// <summary>
		/// Replays the parameter fixed at construction, so the command can run where the caller has
		/// no argument to supply.
		/// </summary>
		public void Execute() {
			_action(_commandParameter);
		}

		#endregion
	}

	public sealed class ActionCommand<TArg1, TArg2> : ICommand<TArg2> {
		#region Data members

		private readonly TArg1 _commandParameter;
		private readonly Action<TArg1, TArg2> _action;

		#endregion

		#region Properties

		private static readonly ICommand<TArg1, TArg2> _empty = new EmptyCommand<TArg1, TArg2>();

		public static ICommand<TArg1, TArg2> Empty { get { return _empty; } }

		#endregion

		#region Constructors

		public ActionCommand(TArg1 commandParameter, Action<TArg1, TArg2> action) {
			_commandParameter = commandParameter;
			_action = action;
		}

		#endregion

		#region Execute Method

		public void Execute(TArg2 arg) {
			// For new ActionCommand<int, string>(5, f), Execute("x") calls f(5, "x").
			_action(_commandParameter, arg);
		}

		#endregion
	}
}
