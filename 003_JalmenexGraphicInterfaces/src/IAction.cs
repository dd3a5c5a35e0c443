using System;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Действие - результат взаимодействия трансформера с элементом управления.
    /// </summary>
    public interface IAction
    {

        /// <summary>
        /// Идентификатор цели, на которую воздействует действие.
        /// </summary>
        Guid TargetId { get; }

        /// <summary>
        /// Тип действия.
        /// </summary>
        ActionType Type { get; }
    }
}
