namespace CommandProcessor
{
    /// <summary>
    /// A module that registered event handlers; the host calls RemoveRegistration when it unloads the module.
    /// </summary>
    public interface IEventRegistrationRemover
    {
        void RemoveRegistration();
    }
}
