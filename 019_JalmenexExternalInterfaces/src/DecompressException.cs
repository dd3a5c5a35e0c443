/*
 * Serializable exception that always carries a message, optionally with an inner exception; the
 * protected constructor supports deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.ExternalInterfaces
{
	[Serializable]
	public class DecompressException : Exception
	{
		public DecompressException(string message) : base(message) { }
		public DecompressException(string message, Exception inner) : base(message, inner) { }
		protected DecompressException(
			SerializationInfo info,
			StreamingContext context) : base(info, context) { }
	}
}
