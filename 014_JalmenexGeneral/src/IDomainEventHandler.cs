namespace Jalmenex.General
{
    /// <summary>
    /// Contravariant and unconstrained, so any type can be an event; Handle runs synchronously and
    /// returns nothing.
    /// </summary>
    public interface IDomainEventHandler<in TEvent>
    {
        /// <summary>
        /// Handle the event.
        /// </summary>
        void Handle(TEvent @event);
    }
}
