/*
 * Tree command that adds a screen to user-created groups: each target group is passed to a
 * caller-supplied delegate, and the host is then told once that the visualization changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands;

public class AddScreenCommand : BaseCommand
{
    private readonly IHostProject _host;
    private readonly Action<ITreeNode> _createScreen;

    public AddScreenCommand(IHostProject host, Action<ITreeNode> createScreen)
        :base(Resources.AddScreen, Resources.AddScreen, Resources.ScreenAdd_16)
    {
        _host = host;
        _createScreen = createScreen;
    }

    #region BaseCommand

    public override bool CanExecute(ITreeNode node)
    {
        // Groups titled with the system screen group resource are excluded even when they are
        // UserGroupNode instances.
        return node is UserGroupNode && node.Title != Resources.SystemScreenGroup;
    }

    public override bool CanExecute(IEnumerable<ITreeNode> nodes)
    {
        // All returns true for an empty collection, so an empty selection counts as executable and
        // executing it only sends the host notification.
        return nodes.All(n => n is UserGroupNode && n.Title != Resources.SystemScreenGroup);
    }

    public override void Execute(ITreeNode node)
    {
        if (node is not UserGroupNode groupNode)
        {
            throw new ArgumentException(Resources.WrongTreeNodeType);
        }

        _createScreen(groupNode);
        _host.NotifyOnVisualizationChanges(true);
    }

    public override void Execute(IEnumerable<ITreeNode> nodes)
    {
        // Nodes are checked one at a time, so a wrong type partway through throws after earlier
        // groups have already received screens, and the host is then not notified.
        foreach (var node in nodes)
        {
            if (node is not UserGroupNode groupNode)
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }

            _createScreen(groupNode);
        }

        _host.NotifyOnVisualizationChanges(true);
    }

    #endregion
}
