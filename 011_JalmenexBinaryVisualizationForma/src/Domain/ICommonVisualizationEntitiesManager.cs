/*
 * Contract for a registry that maps screens, themes, variables and object groups to ushort ids and
 * exposes the variables in use.
 */
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.BinaryVisualizationFormat.Domain
{
    public interface ICommonVisualizationEntitiesManager
    {
        IEnumerable<IVariable> VariablesInUse { get; }

        ushort GetTransitionForScreen(Guid guid);
        ushort GetScreenId(Guid guid);
        ushort GetThemeId(int id);
        ushort GetVariableId(Guid guid);
        /// <summary>
        /// Group ids are registered with an explicit value here and read back by
        /// GetVisualizationObjectsGroupId.
        /// </summary>
        void AddVisualizationObjectsGroupWithId(IGroupValue group, ushort id);
        ushort GetVisualizationObjectsGroupId(IGroupValue group);
        void AddIdForScreensTransitions(IUserGraphicScreen screen, ushort id);
    }
}
