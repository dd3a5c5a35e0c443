using System;
using System.Collections.Generic;

namespace Jalmenex.General.Interfaces
{
    /// <summary>
    /// Команда, исполняемая с визуализированным объектом.
    /// Исполнение команды производиться в контексте дерева визуализируемых объектов.
    /// </summary>
    public interface ITreeNodeCommand
    {
        /// <summary>
        /// Targets come through a callback, so they are read when the command runs.
        /// </summary>
        void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets);
    }
}
