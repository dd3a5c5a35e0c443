using System;
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Группа действий.
    /// </summary>
    public interface IActionGroup : IGroupValue
    {

        /// <summary>
        /// Действия.
        /// </summary>
        IEnumerable<IAction> Actions { get; }

        /// <summary>
        /// Событие изменения группы действий.
        /// </summary>
        event EventHandler ValueChanged;
    }
}
