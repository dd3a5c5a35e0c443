/*
 * Opens the visualization styles editor from any tree selection and passes the delegate a style Id
 * to focus on. That Id is the StyleId of a selected user group when it is not Guid.Empty, and null
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    public class OpenVisualizationStylesEditorCommand : BaseCommand
    {
        private readonly Action<Guid?> _openEditor;

        public OpenVisualizationStylesEditorCommand(Action<Guid?> openEditor)
            : base(Resources.VisualizationStylesEditor, Resources.VisualizationStylesEditor, Resources.OpenStyleEditorIcon)
        {
            _ = openEditor ?? throw new ArgumentNullException(nameof(openEditor));
            _openEditor = openEditor;
        }

        public override bool CanExecute(ITreeNode node)
        {
            return true;
        }

        public override bool CanExecute(IEnumerable<ITreeNode> nodes) => true;

        public override void Execute(ITreeNode node) => _openEditor(GetFocusedStyleId(node));
        public override void Execute(IEnumerable<ITreeNode> nodes) => _openEditor(GetFocusedStyleId(nodes));

        private static Guid? GetFocusedStyleId(ITreeNode node)
        {
            return node is UserGroupNode { StyleId: var styleId }
                   && styleId != Guid.Empty
                ? styleId
                : null;
        }

        private static Guid? GetFocusedStyleId(IEnumerable<ITreeNode> nodes)
        {
            // Picks the first node that yields a style Id, in selection order. For a screen, then
            // a group with an empty StyleId, then a group with Id G, the editor opens focused on
            // G; if no node yields an Id, null is passed.
            return nodes.Select(GetFocusedStyleId).FirstOrDefault(styleId => styleId.HasValue);
        }
    }
}
