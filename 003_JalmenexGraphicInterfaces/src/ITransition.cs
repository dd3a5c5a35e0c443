using System;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Переход между графическими экранами.
    /// </summary>
    public interface ITransition
    {

        /// <summary>
        /// Идентификатор перехода.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Исходный экран.
        /// </summary>
        IUserGraphicScreen Source { get; }

        /// <summary>
        /// Экран назначения.
        /// </summary>
        IUserGraphicScreen Target { get; }
    }
}
