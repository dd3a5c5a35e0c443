namespace CommandProcessor
{
    /// <summary>
    /// Called by EventAggregator.Publish on the publisher's thread, outside the aggregator's lock.
    /// </summary>
    public interface IEventHandler
    {
        void Handle(Event @event);
    }
}
