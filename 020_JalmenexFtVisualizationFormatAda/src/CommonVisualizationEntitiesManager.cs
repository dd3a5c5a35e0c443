/*
 * Keeps the 16-bit ids that the serializer gives to screens, screen transitions, themes, action
 * groups, dynamic string groups and variables, so formatters working on different parts of the
 * output can refer to each other's objects by the same number. Ids go in through the Add methods
 * and come out through the Get methods, and a Get for a key that was never added throws.
 * UsedIVarDescList has a private setter, so only this class sets it; SerializeAdapter reads it
 * right after calling AssignIdsToVisualizationEntities.
 */
using System;
using System.Collections.Generic;
using Jalmenex.FtVisualizationFormatAdapter.Interfaces;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.FtVisualizationFormatAdapter
{
    public partial class CommonVisualizationEntitiesManager : ICommonVisualizationEntitiesManager
    {
        private readonly IVariableSelector _selector;
        private readonly Dictionary<Guid, ushort> _screensToVid = new Dictionary<Guid, ushort>();
        private readonly Dictionary<Guid, ushort> _transitionToVid = new Dictionary<Guid, ushort>();
        private readonly Dictionary<int, ushort> _themesToVid = new Dictionary<int, ushort>();
        private readonly Dictionary<IActionGroup, ushort> _actionGroupToVid = new Dictionary<IActionGroup, ushort>();
        private readonly Dictionary<IDynamicStringGroup, ushort> _stringGroupToVid = new Dictionary<IDynamicStringGroup, ushort>();
        private Dictionary<Guid, ushort> _varIdTable;
        public IEnumerable<IVariable> UsedIVarDescList { get; private set; }

        public CommonVisualizationEntitiesManager(IVariableSelector selector)
        {
            _selector = selector ?? throw new ArgumentNullException(nameof(selector));
        }

        public void AddActionGroupWithId(IActionGroup group, ushort id)
        {
            // Uses indexer assignment, so adding the same group twice keeps the later id instead
            // of throwing.
            _actionGroupToVid[group] = id;
        }

        /// <summary>
        /// Indexes the table directly, so an unknown guid throws KeyNotFoundException.
        /// </summary>
        public ushort GetVariableId(Guid guid)
        {
            return _varIdTable[guid];
        }

        public ushort GetActionGroupId(IActionGroup group)
        {
            // Checked first so that an unknown group comes out as an ArgumentException carrying
            // the group's text; a null group makes ContainsKey throw ArgumentNullException
            // instead.
            if (!_actionGroupToVid.ContainsKey(group))
            {
                throw new ArgumentException(group?.ToString());
            }

            return _actionGroupToVid[group];
        }

        public ushort GetScreenId(Guid guid)
        {
            return _screensToVid[guid];
        }

        public ushort GetThemeId(int id)
        {
            return _themesToVid[id];
        }

        public ushort GetStringGroupId(IDynamicStringGroup group)
        {
            if (!_stringGroupToVid.ContainsKey(group))
            {
                throw new ArgumentException(group?.ToString());
            }

            return _stringGroupToVid[group];
        }

        public void AddStringGroupWithId(IDynamicStringGroup group, ushort id)
        {
            // Overwrites silently, as with action groups.
            _stringGroupToVid[group] = id;
        }

        public void AddIdForScreensTransitions(IGraphicScreen transition, ushort id)
        {
            // Keyed by the screen's Id, which is the guid GetTransitionForScreen expects; a
            // repeated screen overwrites its earlier id.
            _transitionToVid[transition.Id] = id;
        }

        public ushort GetTransitionForScreen(Guid guid)
        {
            return _transitionToVid[guid];
        }

        /// <summary>
        /// Returns floats and BCD floats first, then longs, then unsigned values, each group in
        /// input order; strings and any type not listed are left out. Example: [Unsigned a, Float
        /// b, String c, Long d] gives [b, d, a].
        /// </summary>
        private IEnumerable<IVariable> SortBySizeBigFirst(IEnumerable<IVariable> variableDescriptors)
        {
            var visualizationElements = new List<IVariable>(variableDescriptors);

            var longVariables = new List<IVariable>();
            var shortVariables = new List<IVariable>();
            var otherVariables = new List<IVariable>();

            foreach (var v in visualizationElements)
            {
                switch (v.Type)
                {
                    case VariableType.Unsigned:
                        shortVariables.Add(v);
                        break;
                    case VariableType.Long:
                        longVariables.Add(v);
                        break;
                    case VariableType.Float:
                    case VariableType.BcdFloat:
                        otherVariables.Add(v);
                        break;
                    case VariableType.String:
                        break;
                }
            }

            // The float group's list is reused as the result, which is why that group comes first.
            otherVariables.AddRange(longVariables);
            otherVariables.AddRange(shortVariables);
            return otherVariables;
        }
    }
}
