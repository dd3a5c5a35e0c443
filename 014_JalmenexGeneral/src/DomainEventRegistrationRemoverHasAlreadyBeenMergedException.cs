/*
 * Custom exception type that only forwards its message and inner exception to the base Exception.
 */
using System;

namespace Jalmenex.General {
	public class DomainEventRegistrationRemoverHasAlreadyBeenMergedException : Exception {
		public DomainEventRegistrationRemoverHasAlreadyBeenMergedException() { }

		public DomainEventRegistrationRemoverHasAlreadyBeenMergedException(string message)
			: base(message) { }

		/// <summary>
		/// Wraps the lower-level exception as InnerException.
		/// </summary>
		public DomainEventRegistrationRemoverHasAlreadyBeenMergedException(string message, Exception inner)
			: base(message, inner) { }
	}
}
