/*
 * Removes a tree node from both the model tree and the view model tree and closes any open editors
 * showing screens in the removed subtree. It then runs the external callback and marks the project
 * modified. The single-target Execute handles one node, and the selection overload repeats it for
 * each selected node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    public class DeleteNodeCommand : BaseNodeCommand
    {
        private readonly IVisualizationEditorHost _host;
        private readonly Action _externalActions; 

        public DeleteNodeCommand(IVisualizationEditorHost host, Action externalActions)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _externalActions = externalActions ?? throw new ArgumentNullException(nameof(externalActions));
        }

        public override void Execute(ITreeNodeDescription target)
        {
            if (!(target is BaseTreeNodeViewModel))
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }
            var targetVM = (BaseTreeNodeViewModel)target;
            // The parent is taken before any removal so the view model can then be detached from
            // its parent's children.
            var parent = targetVM.Parent;

            BaseTreeNodeModel model = targetVM.TreeNodeModel;
            // The model's parent is used without a null check, so a node below the root is
            // expected here, and the delete description keeps the root out of the selection.
            model.Parent.Children.Remove(model);
            parent?.Children?.Remove(targetVM);
            // The subtree is walked after removal, since descendants stay reachable through the
            // removed node's own Children.
            foreach (var screenTargetVM in SelfAndDescendants(targetVM).OfType<ScreenViewModel>())
            if (screenTargetVM?.View != null)
            {
                // Each screen's view is matched to open editors by its document, and only the
                // first matching editor is removed.
                var document = (screenTargetVM.View as IDocumentContainer).Document;
                var openedView = _host.GetOpenedEditors().Where(item => (item as IDocumentContainer).Document == document).ToList();
                if(openedView.Any())
                _host.RemoveEditor(openedView.First());
            }
            _externalActions();
            _host.SetModifiedProject();
        }

        /// <summary>
        /// Deletes every selected node, not only the first. The selection is read once, before the
        /// first deletion clears it.
        /// </summary>
        public override void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets)
        {
            foreach (var target in getTargets().OfType<BaseTreeNodeViewModel>().ToList())
            {
                Execute(target);
            }
        }

        private static IEnumerable<BaseTreeNodeViewModel> SelfAndDescendants(BaseTreeNodeViewModel node)
        {
            yield return node;
            if (node.Children == null) yield break;
            foreach (var child in node.Children.OfType<BaseTreeNodeViewModel>())
                foreach (var descendant in SelfAndDescendants(child))
                    yield return descendant;
        }
    }
}
