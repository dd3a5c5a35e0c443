using Jalmenex.General;

namespace Jalmenex.Tests.General
{
    public class DomainEventsTests
    {
        private sealed class Pinged : DomainEvent
        {
        }

        [Fact]
        public void RegisteredHandlerReceivesEventUntilRemoved()
        {
            var received = 0;
            // The returned disposable unregisters the handler.
            var remover = DomainEvents.RegisterHandler<Pinged>(e => received++);

            DomainEvents.Raise(new Pinged());
            remover.Dispose();
            DomainEvents.Raise(new Pinged());

            Assert.Equal(1, received);
        }

        [Fact]
        public void NewestHandlerRunsFirstAndHandledStopsTheRest()
        {
            var second = false;
            // Registered first, so it runs last and never sees an event the newer handler marked
            // Handled.
            using (DomainEvents.RegisterHandler<Pinged>(e => second = true))
            using (DomainEvents.RegisterHandler<Pinged>(e => e.Handled = true))
            {
                DomainEvents.Raise(new Pinged());
            }

            Assert.False(second);
        }
    }
}
