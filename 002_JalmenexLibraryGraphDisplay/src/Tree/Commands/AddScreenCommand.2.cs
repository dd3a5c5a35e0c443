/*
 * Adds screens to user groups. CanExecute accepts UserGroupNode instances except the one titled
 * Resources.SystemScreenGroup. Execute hands each group to the injected createScreen callback,
 * then notifies the host project once that the visualization changed.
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
  ///   Команда для добавления нового экрана внутрь группы
  /// </summary>
  public class AddScreenCommand : BaseCommand
  {
    private readonly IHostProject _host;
    private readonly Action<ITreeNode> _createScreen;

    public AddScreenCommand(IHostProject host, Action<ITreeNode> createScreen)
      : base(Resources.AddScreen, Resources.AddScreen, Resources.ScreenAdd_16)
    {
      _host = host;
      _createScreen = createScreen;
    }

    public override bool CanExecute(ITreeNode node)
    {
      return node is UserGroupNode && node.Title != Resources.SystemScreenGroup;
    }

    public override bool CanExecute(IEnumerable<ITreeNode> nodes)
    {
      // Enumerable.All returns true for an empty selection.
      return nodes.All(n => n is UserGroupNode && n.Title != Resources.SystemScreenGroup);
    }

    public override void Execute(ITreeNode node)
    {
      // Execute checks only the node type; the system group title check lives in CanExecute.
      UserGroupNode? container = node as UserGroupNode;
      if (container == null)
      {
        throw new ArgumentException(Resources.WrongTreeNodeType);
      }

      _createScreen(container);
      _host.NotifyOnVisualizationChanges(true);
    }

    public override void Execute(IEnumerable<ITreeNode> nodes)
    {
      foreach (ITreeNode node in nodes)
      {
        // If a later node is not a UserGroupNode, screens already created for earlier groups
        // remain and the host is not notified.
        UserGroupNode? container = node as UserGroupNode;
        if (container == null)
        {
          throw new ArgumentException(Resources.WrongTreeNodeType);
        }

        _createScreen(container);
      }
      
      // One notification covers the whole batch rather than one per group.
      _host.NotifyOnVisualizationChanges(true);
    }
  }
}
