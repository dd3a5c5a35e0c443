/*
 * Base for events; setting Handled stops later delegates from receiving the event.
 */
namespace Jalmenex.General {
    public abstract class DomainEvent {
        public bool Handled { get; set; }
    }
}
