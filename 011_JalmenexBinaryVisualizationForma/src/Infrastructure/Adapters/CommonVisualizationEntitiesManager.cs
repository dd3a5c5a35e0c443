/*
 * Gives numeric ids to screens, the current theme and the variables that user screens bind, and
 * keeps lookup tables that later steps query by Guid or theme number.
 * AssignIdsToVisualizationEntities creates the screen and variable tables, so it must run before
 * GetScreenId, GetVariableId, IsVariableReadWrite or VariablesInUse are used. Transition and group
 * ids are pushed in from outside through the Add methods. Getters backed by a dictionary indexer
 * throw KeyNotFoundException for an unknown key, while the group lookup throws ArgumentException
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public class CommonVisualizationEntitiesManager : ICommonVisualizationEntitiesManager
    {
        private readonly IVariableSelector _selector;
        /// <summary>
        /// Maps a bound variable's Guid to its id and to whether the display may write it; stays
        /// null until ids are assigned.
        /// </summary>
        private Dictionary<Guid, (ushort id, bool isReadWrite)> _varIdTable;
        /// <summary>
        /// Replaced as a whole on every assignment call, unlike the theme table, which keeps
        /// entries from earlier calls.
        /// </summary>
        private Dictionary<Guid, ushort> _screensToVid;
        private readonly Dictionary<Guid, ushort> _transitionToVid = new Dictionary<Guid, ushort>();
        private readonly Dictionary<int, ushort> _themesToVid = new Dictionary<int, ushort>();
        /// <summary>
        /// Keyed by the group object itself, so lookups rely on how IGroupValue defines equality.
        /// </summary>
        private readonly Dictionary<IGroupValue, ushort> _groupToVid = new Dictionary<IGroupValue, ushort>();

        public CommonVisualizationEntitiesManager(IVariableSelector selector)
            => _selector = selector ?? throw new ArgumentNullException(nameof(selector));

        public bool IsVariableReadWrite(Guid guid) => _varIdTable[guid].isReadWrite;
        public IEnumerable<IVariable> VariablesInUse { get; private set; }

        public ushort GetTransitionForScreen(Guid guid) => _transitionToVid[guid];

        public ushort GetScreenId(Guid guid) => _screensToVid[guid];

        public ushort GetVariableId(Guid guid) => _varIdTable[guid].id;

        public ushort GetThemeId(int id) => _themesToVid[id];

        /// <summary>
        /// Uses indexer assignment, so adding the same group again overwrites its id instead of
        /// throwing.
        /// </summary>
        public void AddVisualizationObjectsGroupWithId(IGroupValue group, ushort id) => _groupToVid[group] = id;

        public ushort GetVisualizationObjectsGroupId(IGroupValue group)
        {
            if (!_groupToVid.TryGetValue(group, out var result)) throw new ArgumentException(group?.ToString());
            return result;
        }

        /// <summary>
        /// Keyed by the screen's Guid, which is the key GetTransitionForScreen later reads; a
        /// second call for one screen overwrites the first id.
        /// </summary>
        public void AddIdForScreensTransitions(IUserGraphicScreen transition, ushort id) => _transitionToVid[transition.Id] = id;

        /// <summary>
        /// Gives ids to the screens in the given order, then to the current theme, then to each
        /// variable the user screens bind, with whether the display may write it.
        /// </summary>
        public void AssignIdsToVisualizationEntities(IEnumerable<IGraphicScreen> screens, IReadOnlyThemeManager themeManager, IIdGenerator idGenerator)
        {
            // Materialized once so the screens are enumerated a single time for both id assignment
            // and variable collection.
            var screensList = screens.ToList();
            // Ids follow list order: with three screens and a generator returning n, n+1, n+2, the
            // theme then gets n+3 and variables start at n+4. Duplicate screen Ids make
            // ToDictionary throw.
            _screensToVid = screensList.ToDictionary(screen => screen.Id, _ => idGenerator.GetNextId());
            _themesToVid[themeManager.CurrentTheme.Id] = idGenerator.GetNextId();
            var boundVariables = screensList.OfType<IUserGraphicScreen>().ToList().SelectAllBindedVariables().ToList();
            // Each bound variable is resolved again through the selector, so VariablesInUse holds
            // the selector's objects in bound order.
            VariablesInUse = boundVariables.Select(variable => _selector.GetVariableById(variable.Id)).ToList();
            // Two entries with the same variable Id make ToDictionary throw.
            _varIdTable = boundVariables.ToDictionary(variable => variable.Id, variable => (idGenerator.GetNextId(), variable.IsReadWrite));
        }

        private static IEnumerable<IVariable> SortVariablesBySizeInDescendingOrder(IEnumerable<IVariable> variableDescriptors)
        {
            var singleTypedVariables = new List<IVariable>();
            var i16TypedVariables = new List<IVariable>();
            var otherTypedVariables = new List<IVariable>();

            foreach (var variable in variableDescriptors)
            {
                switch (variable.Type)
                {
                    case VariableType.Float:
                        i16TypedVariables.Add(variable);
                        break;
                    case VariableType.I32:
                        singleTypedVariables.Add(variable);
                        break;
                    case VariableType.U16:
                    case VariableType.I16:
                        otherTypedVariables.Add(variable);
                        break;
                    case VariableType.Bool:
                        break;
                }
            }
            otherTypedVariables.AddRange(singleTypedVariables);
            otherTypedVariables.AddRange(i16TypedVariables);
            return otherTypedVariables;
        }
    }
}
