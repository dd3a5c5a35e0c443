/*
 * Opens editable tree nodes in the screen editor. For each node implementing
 * IEditableTreeNodeModel, it takes the node's editor view and resets that editor's property panel.
 * It then asks the IEditorHost to open the view with the editor's scale and the node's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DataProviders;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
  /// <summary>
  ///   Комманда открытия экрана в редакторе, по двойному клику на узел дерева экранов, который содержит экран,
  ///   или через меню дерева.
  /// </summary>
  public class OpenInEditorScreenCommand : BaseCommand
  {
    private readonly IEditorHost _host;

    public OpenInEditorScreenCommand(IEditorHost host)
      : base(Resources.EditScreen, Resources.OpenScreenInScreenEditor, null)
    {
      _host = host;
    }

    public override bool CanExecute(ITreeNode node)
    {
      return node is IEditableTreeNodeModel;
    }

    public override bool CanExecute(IEnumerable<ITreeNode> nodes)
    {
      return nodes.All(n => n is IEditableTreeNodeModel);
    }

    public override void Execute(ITreeNode node)
    {
      IEditableTreeNodeModel? editableScreen = node as IEditableTreeNodeModel;
      if (editableScreen == null)
      {
        throw new ArgumentException(Resources.WrongTreeNodeType);
      }

      object view = editableScreen.Editor.View;
      editableScreen.Editor.ResetPropertyPanel();
      // The node Id is passed as both of the last two arguments.
      _host.OpenEditor(view, editableScreen.Editor.Scale, editableScreen.Id, editableScreen.Id);
    }

    public override void Execute(IEnumerable<ITreeNode> nodes)
    {
      // Nodes are opened in order. A non-editable node throws ArgumentException, and the nodes
      // before it stay open.
      foreach (ITreeNode node in nodes)
      {
        Execute(node);
      }
    }
  }
}
