/*
 * Do-nothing commands with zero, one and two arguments, which ActionCommand's Empty properties
 * hand out.
 */
namespace Jalmenex.ExternalInterfaces {

	internal sealed class EmptyCommand : ICommand {
		#region ICommand Members

		public void Execute() { }

		#endregion
	}

	internal sealed class EmptyCommand<TArg1, TArg2> : ICommand<TArg1, TArg2> {
		#region ICommand<TArg1,TArg2> Members

		public void Execute(TArg1 arg1, TArg2 arg2) { }

		#endregion
	}

	/// <summary>
	/// Пустая команда с одним параметром.
	/// </summary>
	internal sealed class EmptyCommand<T> : ICommand<T> {
		#region ICommand<T>

		public void Execute(T arg) { }

		#endregion
	}
}
