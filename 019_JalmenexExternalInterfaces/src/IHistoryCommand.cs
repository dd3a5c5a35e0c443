namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// интерфейс элементарной команды для сохранения изменений в документе
    /// </summary>
    public interface IHistoryCommand
    {
        /// <summary>
        /// Applies the change; the result reports whether it succeeded.
        /// </summary>
        bool Execute();
        /// <summary>
        /// Reverts a change made by Execute; the result reports whether it succeeded.
        /// </summary>
        bool UnExecute();
    }
}
