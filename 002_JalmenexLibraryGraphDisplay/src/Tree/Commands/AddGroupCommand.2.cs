/*
 * Offers the "add group" action only for the tree root. Both CanExecute overloads accept just a
 * RootNode, and the sequence form accepts it only when it is the single selected item. Execute
 * passes that root to the injected createGroup callback, which does the actual creation, then
 * tells the host project that the visualization changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DataProviders;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
  /// <summary>
  ///   Комманда создания новой группы
  /// </summary>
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

    public override bool CanExecute(ITreeNode? node)
    {
      return node is RootNode;
    }

    public override bool CanExecute(IEnumerable<ITreeNode> nodes)
    {
      // An empty or multi-node selection returns false. Count() and Single() each enumerate the
      // sequence.
      return nodes.Count() == 1 && nodes.Single() is RootNode;
    }

    public override void Execute(ITreeNode node)
    {
      RootNode? rootNode= node as RootNode;
      if (rootNode == null)
      {
        throw new ArgumentException(Resources.WrongTreeNodeType);
      }

      _createGroup(rootNode);
      _host.NotifyOnVisualizationChanges(true);
    }

    public override void Execute(IEnumerable<ITreeNode> nodes)
    {
      // Single() throws InvalidOperationException when the sequence is empty or holds more than
      // one node, before the type check is reached.
      RootNode? rootNode = nodes.Single() as RootNode;
      if (rootNode == null)
      {
        throw new ArgumentException(Resources.WrongTreeNodeType);
      }

      _createGroup(rootNode);
      _host.NotifyOnVisualizationChanges(true);
    }
  }
}
