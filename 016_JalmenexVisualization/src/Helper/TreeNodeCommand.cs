/*
 * Adapts a callback on view models into a tree node command: Execute keeps only nodes that are
 * BaseVisualizationItemViewModel instances and passes them to the stored action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Presenters;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Helper
{
    internal sealed class TreeNodeCommand : ITreeNodeCommand
    {
        public TreeNodeCommand(Action<IEnumerable<BaseVisualizationItemViewModel>> action)
        {
            _action = action;
        }

        public TreeNodeCommand(Action<BaseVisualizationItemViewModel> action)
        {
            // The single-item form receives the first matching node, or null when no node matched.
            _action = t => action(t.FirstOrDefault()!);
        }

        public Guid UniqueId { get; }

        public void Execute(IEnumerable<ITreeNodeDescription> treeNodes)
        {
            _action(treeNodes.OfType<BaseVisualizationItemViewModel>()!);
        }

        readonly Action<IEnumerable<BaseVisualizationItemViewModel>> _action;
    }
}
