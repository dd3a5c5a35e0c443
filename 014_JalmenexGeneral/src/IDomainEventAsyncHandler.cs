using System.Threading.Tasks;

namespace Jalmenex.General
{
    /// <summary>
    /// Contravariant in TEvent, so a handler of a base DomainEventAsync type can stand in for
    /// handlers of derived events.
    /// </summary>
    public interface IDomainEventAsyncHandler<in TEvent> where TEvent : DomainEventAsync
    {
        /// <summary>
        /// Handle the event.
        /// </summary>
        Task Handle(TEvent @event);
    }
}
