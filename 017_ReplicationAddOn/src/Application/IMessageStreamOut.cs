namespace ReplicationAddOn.Application
{
    /// <summary>
    /// Специализированный поток логов.
    /// </summary>
    public interface IMessageStreamOut
    {
        /// <summary>
        /// Записать сообщение в поток логов.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        void WriteMessage(string message);
    }
}
