/*
 * Chooses which tree nodes to copy from the tree view's selection. A single selected loop gives
 * all of its children. Otherwise the selected nodes' tags that are tree node descriptions are
 * returned only when each one has the same parent as the first; if not, the result is empty.
 */
using System.Linq;
using Nevron.UI.WinForm.Controls;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Views;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure.Details.Series200;

internal sealed class GetTreeNodesToCopyService
{
    private readonly VisualizationTreeView _treeView;

    public GetTreeNodesToCopyService(VisualizationTreeView treeView)
    {
        _treeView = treeView;
    }

    internal IEnumerable<ITreeNodeDescription> GetSelectedTreeNodes()
    {
        var nodes = _treeView.SelectedNodes;
        // Example: selecting just one loop node copies every child of that loop instead of the
        // loop itself.
        if (nodes.Count() == 1 &&
            nodes.Select(n => n.Tag).Single() is LoopViewModel viewModel)
        {
            return viewModel.Children.Cast<ITreeNodeDescription>();
        }

        var result = _treeView.SelectedNodes.Select(n => n.Tag).OfType<ITreeNodeDescription>();
        var firstGroup = result.FirstOrDefault()?.Parent;
        // A node with a null parent fails this test, so selected nodes with no parent give an
        // empty result; an empty selection also gives an empty result.
        if (!result.All(s => s.Parent?.Equals(firstGroup) == true))
            return Enumerable.Empty<ITreeNodeDescription>();
        return result;
    }
}
