namespace Jalmenex.ExternalInterfaces.Interfaces
{
    /// <summary>
    /// Defines base methods and properties for custom interface module.
    /// </summary>
    public interface IInterfaceModule : IModule
    {
        /// <summary>
        ///  Можно ли добавлять в проект такие интерфейсы.
        /// </summary>
        bool CanAdd { get; }
        /// <summary>
        /// Можно ли удалять из проекта такие интерфейсы
        /// </summary>
        bool CanRemove { get; }
        /// <summary>
        /// Создает дефолтный интерфейс RS-485
        /// </summary>
        void CreateDefaultInterface();
    }
}
