namespace CommandProcessor
{
    /// <summary>
    /// A notification published through IEventAggregator to every registered IEventHandler.
    /// </summary>
    public abstract class Event
    {
    }
}
