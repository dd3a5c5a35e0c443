/*
 * Removes screen nodes from the tree. Execute captures the parent and sends a ScreenRemovedMessage
 * for the node and every screen below it while the subtree is still intact. It then detaches the
 * node from the parent's Children, runs the onNodeDeleted callback, notifies the host project, and
 * finally asks the host tree manager to remove the child under the parent's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DataProviders;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using CommunityToolkit.Mvvm.Messaging;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
  /// <summary>
  /// Команда удаления узла дерева
  /// </summary>
  public class DeleteNodeCommand : BaseCommand
  {
    private readonly IHostProject _host;
    private readonly IHostTreeManager _hostTree;
    private readonly Action<ITreeNode> _onNodeDeleted;
    private readonly IMessenger? _messenger;

    public DeleteNodeCommand(
      IHostProject host,
      IHostTreeManager hostTree,
      Action<ITreeNode> onNodeDeleted,
      IMessenger? messenger)
      : base(Resources.DeleteNodeCommandTitle, Resources.DeleteNodeCommandDescription, Resources.Delete_16)
    {
      _host = host;
      _onNodeDeleted = onNodeDeleted;
      _messenger = messenger;
      _hostTree = hostTree;
    }

    public override bool CanExecute(ITreeNode? node)
    {
      return node is UserScreenNode;
    }

    public override bool CanExecute(IEnumerable<ITreeNode> nodes)
    {
      return nodes.All(s => s is UserScreenNode);
    }

    public override void Execute(ITreeNode node)
    {
      ITreeNode parent = node.Parent;
      NotifyForEveryScreenRemove(node);
      parent?.Children?.Remove(node);
      _onNodeDeleted(node);
      _host.NotifyOnVisualizationChanges(true);
      _hostTree.RemoveChildFromNode(node, parent.Id);
    }

    private void NotifyForEveryScreenRemove(ITreeNode node)
    {
      if (node is IScreenTreeNodeModel r)
      {
        // With no messenger, no removal messages are sent; the walk still visits every descendant.
        _messenger?.Send(new ScreenRemovedMessage(node.Id));
      }

      foreach (ITreeNode child in node.Children)
      {
        NotifyForEveryScreenRemove(child);
      }
    }

    public override void Execute(IEnumerable<ITreeNode> nodes)
    {
      // Each node is deleted separately, so the host gets one visualization-change notification
      // per node.
      foreach (ITreeNode item in nodes)
      {
        Execute(item);
      }
    }
  }
}
