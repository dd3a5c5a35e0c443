/*
 * Serializable exception with the usual four constructors; the protected one rebuilds an instance
 * from serialization data.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.ExternalInterfaces
{
	[Serializable]
	public class AddOnException : Exception
	{
		public AddOnException() { }
		public AddOnException(string message) : base(message) { }
		public AddOnException(string message, Exception inner) : base(message, inner) { }
		protected AddOnException(
			SerializationInfo info,
			StreamingContext context) : base(info, context) { }
	}
}
