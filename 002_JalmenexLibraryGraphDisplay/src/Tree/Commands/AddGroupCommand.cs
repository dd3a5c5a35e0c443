/*
 * Tree command that creates a group under the root node. It is offered only when the target is the
 * RootNode, or when a selection holds exactly that one node. Executing passes the root to the
 * group-creation delegate supplied by the caller, then tells the host that the visualization
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands;

internal class AddGroupCommand : BaseCommand
{
    private readonly IHostProject _host;
    private readonly Action<ITreeNode> _createGroup;

    public AddGroupCommand(IHostProject host, Action<ITreeNode> createGroup)
        : base(Resources.AddGroup, Resources.DescriptionForAddGroup, Resources.GroupAdd_16)
    {
        _host = host;
        _createGroup = createGroup;
    }

    #region BaseCommand

    public override bool CanExecute(ITreeNode node)
    {
        return node is RootNode;
    }

    public override bool CanExecute(IEnumerable<ITreeNode> nodes)
    {
        return nodes.Count() == 1 && nodes.Single() is RootNode;
    }

    public override void Execute(ITreeNode node)
    {
        if (node is not RootNode rootNode)
        {
            throw new ArgumentException(Resources.WrongTreeNodeType);
        }

        _createGroup(rootNode);
        _host.NotifyOnVisualizationChanges(true);
    }

    public override void Execute(IEnumerable<ITreeNode> nodes)
    {
        // Single throws unless the collection holds exactly one node, so callers are expected to
        // check CanExecute first. The creation delegate runs before the host notification.
        if (nodes.Single() is not RootNode rootNode)
        {
            throw new ArgumentException(Resources.WrongTreeNodeType);
        }

        _createGroup(rootNode);
        _host.NotifyOnVisualizationChanges(true);
    }

    #endregion
}
