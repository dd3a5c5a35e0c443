using CommandProcessor;

namespace Jalmenex.Tests.CommandProcessor
{
    public class CommandProcessorTests
    {
        /// <summary>
        /// Two distinct command types, so each processor in the chain can answer one and reject the
        /// other.
        /// </summary>
        private sealed class Ping : Command
        {
        }

        private sealed class Other : Command
        {
        }

        private sealed class Pong : CommandResult
        {
            public Pong(string by) => By = by;

            public string By { get; }
        }

        /// <summary>Answers its own command type and rejects the rest, as the program's When-dispatching handlers do.</summary>
        private sealed class Processor<TCommand> : BaseCommandProcessor where TCommand : Command
        {
            private readonly string _name;

            /// <summary>
            /// Next is null for the last processor in a chain.
            /// </summary>
            public Processor(string name, BaseCommandProcessor next = null) : base(next) => _name = name;

            /// <summary>
            /// Throwing for an unknown command is what passes it on along the chain.
            /// </summary>
            protected override CommandResult HandleCommand(Command command) =>
                command is TCommand ? new Pong(_name) : throw new UnhandledCommandException(command);
        }

        private sealed class Recorder : IEventHandler
        {
            public readonly List<Event> Received = new List<Event>();

            public void Handle(Event @event) => Received.Add(@event);
        }

        private sealed class Pinged : Event
        {
        }

        [Fact]
        public void CommandIsAnsweredByItsHandlerInTheChain()
        {
            // Other is rejected by "first" and answered by "next".
            ICommandProcessor chain = new Processor<Ping>("first", new Processor<Other>("next"));

            Assert.Equal("first", chain.Handle(new Ping()).ThrowIfCommandExecutedWithException().As<Pong>().By);
            Assert.Equal("next", chain.Handle(new Other()).ThrowIfCommandExecutedWithException().As<Pong>().By);
        }

        [Fact]
        public void UnhandledCommandGivesErrorResultThatThrowsContractException()
        {
            // With no next processor, an unhandled command comes back as an ErrorResult rather
            // than as a thrown exception.
            var result = new Processor<Ping>("only").Handle(new Other());

            Assert.IsType<UnhandledCommandException>(Assert.IsType<ErrorResult>(result).Exception);
            // ThrowIfCommandExecutedWithException wraps the stored exception in a
            // ContractException. GetBaseException recovers the original.
            var thrown = Assert.Throws<ContractException>(() => result.ThrowIfCommandExecutedWithException());
            Assert.IsType<UnhandledCommandException>(thrown.GetBaseException());
        }

        [Fact]
        public void EventReachesEveryRegisteredHandlerUntilRemoved()
        {
            IEventAggregator aggregator = new EventAggregator();
            var first = new Recorder();
            var second = new Recorder();
            aggregator.RegisterHandler(first);
            var registration = aggregator.RegisterHandler(second);

            var before = new Pinged();
            aggregator.Publish(before);
            // Removes only the second handler; the first still gets the later event.
            registration.Dispose();
            aggregator.Publish(new Pinged());

            Assert.Equal(2, first.Received.Count);
            Assert.Equal(new Event[] { before }, second.Received);
        }
    }
}
