/*
 * Abstract base for asynchronous events; subclasses inherit a Handled flag that any holder can
 * set.
 */
namespace Jalmenex.General {
	public abstract class DomainEventAsync {
		public bool Handled { get; set; }

		protected DomainEventAsync() {
		}
	}
}
