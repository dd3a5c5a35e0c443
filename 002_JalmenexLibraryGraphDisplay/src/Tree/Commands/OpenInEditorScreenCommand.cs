/*
 * Opens editable tree nodes in the host's editor, with one editor call per selected node. Any node
 * that is not an IEditableTreeNodeModel disables the command and makes Execute throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    public class OpenInEditorScreenCommand : BaseCommand
    {
        private readonly IEditorHost _host;

        public OpenInEditorScreenCommand(IEditorHost host) :
            base(Resources.EditScreen, Resources.OpenScreenInScreenEditor, null)
        {
            _host = host;
        }

        public override bool CanExecute(ITreeNode node)
        {
            return (node is IEditableTreeNodeModel);
        }

        public override bool CanExecute(IEnumerable<ITreeNode> nodes) =>
            nodes.All(n => n is IEditableTreeNodeModel);

        public override void Execute(ITreeNode node)
        {
            if (node is not IEditableTreeNodeModel scr)
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }

            var userControl = scr.Editor.View;
            // The node's editor supplies the view and the scale, and its property panel is reset
            // before opening. The node Id is passed as both of the last two arguments to
            // OpenEditor.
            scr.Editor.ResetPropertyPanel();
            _host.OpenEditor(userControl, scr.Editor.Scale, scr.Id, scr.Id);
        }

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            foreach (ITreeNode n in nodes)
            {
                Execute(n);
            }
        }
    }
}
