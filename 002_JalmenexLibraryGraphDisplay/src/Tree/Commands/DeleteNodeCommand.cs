/*
 * Deletes screens and user groups from the project tree while keeping at least one user group
 * directly under the root. Each deletion first announces the removal of every screen in the
 * subtree through the messenger. It then detaches the node from its parent, runs the deletion
 * callback, tells the host the visualization changed and removes the node from the host tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    public class DeleteNodeCommand : BaseCommand
    {
        private readonly IHostProject _host;
        private readonly IHostTreeManager _hostTree;
        private readonly Action<ITreeNode> _onNodeDeleted;
        private readonly IMessenger _messenger;

        public DeleteNodeCommand(IHostProject host, IHostTreeManager hostTree,
            Action<ITreeNode> onNodeDeleted, IMessenger messenger) :
            base(Resources.DeleteNodeCommandTitle, Resources.DeleteNodeCommandDescription,
                Resources.Delete_16)
        {
            _host = host;
            _onNodeDeleted = onNodeDeleted;
            _messenger = messenger;
            _hostTree = hostTree;
        }

        public override bool CanExecute(ITreeNode node) => node is UserScreenNode || IsNotLastUserGroup(node);

        public override bool CanExecute(IEnumerable<ITreeNode> nodes)
        {
            var nodesCollection = nodes.ToList();
            if (!nodesCollection.All(CanExecute))
            {
                return false;
            }

            var userGroupsNodes = nodesCollection.OfType<UserGroupNode>().ToList();
            if (userGroupsNodes.FirstOrDefault()?.Parent is RootNode root)
            {
                // Every group that passed CanExecute sits directly under a RootNode, so the first
                // group's parent is used for the whole set. With three groups under the root,
                // selecting all three gives 3 > 3, which is false, while selecting two is allowed.
                return root.Children.Count(c => c is UserGroupNode) > userGroupsNodes.Count;
            }

            return true;
        }

        private static bool IsNotLastUserGroup(ITreeNode node)
        {
            // Only groups directly under a RootNode qualify, and only while a sibling group would
            // remain; any other node type or placement cannot be deleted.
            if (node is UserGroupNode { Parent: RootNode root })
            {
                return root.Children.Count(c => c is UserGroupNode) > 1;
            }

            return false;
        }

        public override void Execute(ITreeNode node)
        {
            // The parent is captured before removal because its Id is still needed for the host
            // tree update afterwards.
            var parent = node.Parent;
            NotifyForEveryScreenRemove(node);

            parent?.Children?.Remove(node);
            _onNodeDeleted.Invoke(node);
            _host.NotifyOnVisualizationChanges(true);
            _hostTree.RemoveChildFromNode(node, parent.Id);
        }

        private void NotifyForEveryScreenRemove(ITreeNode node)
        {
            if (node is IScreenTreeNodeModel scr)
            {
                _messenger.Send(new ScreenRemovedMessage(node.Id));
            }

            foreach (var tc in node.Children)
            {
                NotifyForEveryScreenRemove(tc);
            }
        }

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            foreach (ITreeNode node in nodes)
            {
                Execute(node);
            }
        }
    }
}
