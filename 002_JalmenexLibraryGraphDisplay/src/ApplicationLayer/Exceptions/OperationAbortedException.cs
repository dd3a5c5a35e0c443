/*
 * Exception type with the three standard constructors, giving callers a distinct type for an
 * aborted operation.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Exceptions
{
	public class OperationAbortedException : Exception
	{
		public OperationAbortedException()
		{
		}

		public OperationAbortedException(string message)
			: base(message)
		{
		}

		public OperationAbortedException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
