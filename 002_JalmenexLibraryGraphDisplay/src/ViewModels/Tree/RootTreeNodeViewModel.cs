/*
 * Top node of the tree. It requires a RootTreeNodeModel, lets internal callers add children and
 * replace the command list, and collects screens for the editor. GetVisualEditorModels walks the
 * whole subtree depth-first and returns the screen model of each ScreenViewModel that has no
 * children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Models.Tree;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public class RootTreeNodeViewModel : FolderNodeViewModel, IScreenDocumentOwner
    {
        public RootTreeNodeViewModel(BaseTreeNodeModel model, IEnumerable<ICommandDescription> commands) : base(commands)
        {
            // A null model throws ArgumentNullException, and a model of any type other than
            // RootTreeNodeModel throws ArgumentException.
            _treeModel = model ?? throw new ArgumentNullException();

            if (!(_treeModel is RootTreeNodeModel))
                throw new ArgumentException();
        }

        internal void AddChildToRoot(BaseTreeNodeViewModel child)
        {
            _children.Add(child);
        }

        internal void ReplaceCommands(IEnumerable<ICommandDescription> newCommands)
        {
            // ToList takes a snapshot, so later changes to the passed sequence do not reach this
            // node.
            _commands = newCommands.ToList();
        }

        public override string ChildrenPrefix => Properties.Resources.ScreenGroup + " ";

        public IEnumerable<IScreenDocument> GetVisualEditorModels()
        {
            var screens = new List<IScreenDocument>();
            Recursive(screens, this);
            return screens;
        }

        /// <summary>
        /// Unlike the other clones, this does not copy the model or use the parent argument, so the
        /// new root shares this root's model.
        /// </summary>
        public override BaseTreeNodeViewModel GetInstanceForClone(BaseTreeNodeViewModel parent)
        {
            return new RootTreeNodeViewModel(_treeModel, _commands);
        }

        /// <summary>
        /// Screens come out in tree order, left to right, because each leaf is added before its
        /// later siblings are visited.
        /// </summary>
        private void Recursive(List<IScreenDocument> screens, ITreeNodeDescription node)
        {
            BindingList<ITreeNodeDescription> children = node.Children;

            // if leaf node is screen then add it to list
            if (children.Count == 0 && node is ScreenViewModel)
                screens.Add((node as ScreenViewModel).GetVisualEditorModel);

            foreach (ITreeNodeDescription child in children)
                Recursive(screens, child);
        }
    }
}
